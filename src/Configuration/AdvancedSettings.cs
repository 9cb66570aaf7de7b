/*
 * Immutable fuel settings: a maximum amount, a wait Duration and a free-refill flag. The parser
 * builds them from the "max-fuel", "fuel-wait-seconds" and "free-refills" keys.
 */
using com.beltelor.LORVARELLib.Concurrent;
using com.beltelor.LORVARELLib.Configuration;
using com.beltelor.LORVARELLib.Data;
using com.beltelor.LORVARELLib.Functional;

namespace Assets.Code.Configuration {
  public struct AdvancedSettings {
    public readonly int maxFuel;
    public readonly Duration fuelWait;
    public readonly bool freeRefills;

    public AdvancedSettings(int maxFuel, Duration fuelWait, bool freeRefills) {
      this.maxFuel = maxFuel;
      this.fuelWait = fuelWait;
      this.freeRefills = freeRefills;
    }

    public override string ToString() =>
      $"AdvancedSettings[maxFuel: {maxFuel}, fuelWait: {fuelWait}, freeRefills: {freeRefills}, ]";

    /// <summary>
    /// The key lookups run inside flatMapTry, and the wait is read as whole seconds, so 90 becomes
    /// a 90-second Duration.
    /// </summary>
    public static readonly Config.Parser<AdvancedSettings> parser =
      Config.configParser.flatMapTry((_, cfg) =>
        new AdvancedSettings(
          cfg.getInt("max-fuel"),
          Duration.fromSeconds(cfg.getInt("fuel-wait-seconds")),
          cfg.getBool("free-refills")
        )
      );
  }
}
