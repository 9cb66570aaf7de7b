/*
 * Stores a world unlock duration as a float and a day-unlocks flag as immutable fields, and
 * ToString lists both.
 */
namespace Assets.Code.Configuration {
  public struct GeneralGameSettingsKids {
    public readonly float worldUnlockDuration;
    public readonly bool dayUnlocks;

    public GeneralGameSettingsKids(
      float worldUnlockDuration, bool dayUnlocks
    ) {
      this.worldUnlockDuration = worldUnlockDuration;
      this.dayUnlocks = dayUnlocks;
    }

    public override string ToString() =>
      $"GeneralGameSettingsKids[worldUnlockDuration: {worldUnlockDuration}, dayUnlocks: {dayUnlocks}, ]";
  }
}
