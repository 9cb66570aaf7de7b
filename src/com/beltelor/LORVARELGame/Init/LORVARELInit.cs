/*
 * Holds readonly containers for config lookup data and for a pair of loaded configs, plus a static
 * analytics entry point whose one instance is fixed to a no-op implementation.
 */
using com.beltelor.LORVARELGame.Configuration;
using com.beltelor.LORVARELLib.Logger;

namespace com.beltelor.LORVARELGame.Init {
  public struct ImmediateConfigData {
    public readonly string name;
    public readonly LORVARELConfigFetcherUrls urls;
    public readonly CfgVer cfgVer;

    public ImmediateConfigData(string name, LORVARELConfigFetcherUrls urls, CfgVer cfgVer) {
      this.name = name;
      this.urls = urls;
      this.cfgVer = cfgVer;
    }
  }

  public class ImmediateConfigs<GameCommonCfg, GameCfg> {
    public readonly GameCommonCfg gameCommon;
    public readonly GameCfg game;

    public ImmediateConfigs(GameCommonCfg gameCommon, GameCfg game) {
      this.gameCommon = gameCommon;
      this.game = game;
    }
  }

  public static class RocqAnalytics {
    /// <summary>
    /// Set once at type initialization and readonly, so every caller shares this no-op object and
    /// it cannot be replaced at runtime.
    /// </summary>
    public static readonly IRocqAnalytics instance = new RocqAnalyticsNoOp();
  }

  public class RocqAnalyticsNoOp : IRocqAnalytics {
    public void initialize() {
      // Nothing is initialized here; the only effect is a log line, written just when debug
      // logging is on.
      if (Log.isDebug) Log.rdebug("Not initializing Rocq, not enabled or not building for Android.", null);
    }
  }

}
