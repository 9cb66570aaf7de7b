/*
 * Stores two unsigned level-load counts, one for config and one for ads initialization, and prints
 * them; being unsigned, neither can be negative.
 */
namespace Assets.Code.Configuration {
  public struct InitGameSettings {
    public readonly uint initLORVARELConfigAtNthLevelLoad;
    public readonly uint initLORVARELAdsAtNthLevelLoad;

    /// <summary>
    /// The parameter names differ from the fields only in letter case, so the assignments need no
    /// this prefix.
    /// </summary>
    public InitGameSettings(uint initLorvarelConfigAtNthLevelLoad, uint initLorvarelAdsAtNthLevelLoad) {
      initLORVARELConfigAtNthLevelLoad = initLorvarelConfigAtNthLevelLoad;
      initLORVARELAdsAtNthLevelLoad = initLorvarelAdsAtNthLevelLoad;
    }

    public override string ToString() {
      return $"InitGameSettings[initLORVARELConfigAtNthLevelLoad: {initLORVARELConfigAtNthLevelLoad}, " +
        $"initLORVARELAdsAtNthLevelLoad: {initLORVARELAdsAtNthLevelLoad}]";
    }
  }
}
