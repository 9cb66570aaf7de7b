/*
 * Holds an optional analytics experiment name, and ToString prints the option as it is.
 */
using com.beltelor.LORVARELLib.Functional;

namespace Assets.Code.Configuration {
  public struct AnalyticsData {
    public readonly Option<string> experimentName;

    public AnalyticsData(Option<string> experimentName) { this.experimentName = experimentName; }

    public override string ToString() => $"AnalyticsData[experimentName: {experimentName}]";
  }
}
