/*
 * Immutable general settings: banner refresh, the start-screen more-games and rate-us switches,
 * the screens that show a banner, and offerwall options for each screen. ToString formats both
 * collections with mkStringEnum.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using com.beltelor.LORVARELLib.Extensions;
using Assets.Code.Screens.enums;
using com.beltelor.LORVARELGame.AdNetworks;
using com.beltelor.LORVARELLib.Configuration;

namespace Assets.Code.Configuration {
  public struct GeneralGameSettings {
    public readonly bool alwaysRefreshBanner;
    public readonly bool startScreenMoreGamesEnabled;
    public readonly bool startScreenRateUsEnabled;
    public readonly ImmutableArray<ScreensEnum> showBannerScreens;
    /// <summary>
    /// Only the reference is readonly, because the dictionary is stored as passed in and its
    /// entries can still be changed by anyone holding it.
    /// </summary>
    public readonly Dictionary<ScreensEnum, ShowOfferwallScreenOpts> showOfferwallScreens;

    /// <summary>
    /// The two start-screen flags come last here, not in field order, so positional callers must
    /// pass them after the offerwall map.
    /// </summary>
    public GeneralGameSettings(
      bool alwaysRefreshBanner,
      ImmutableArray<ScreensEnum> showBannerScreens,
      Dictionary<ScreensEnum, ShowOfferwallScreenOpts> showOfferwallScreens,
      bool startScreenMoreGamesEnabled, bool startScreenRateUsEnabled
    ) {
      this.alwaysRefreshBanner = alwaysRefreshBanner;
      this.showBannerScreens = showBannerScreens;
      this.showOfferwallScreens = showOfferwallScreens;
      this.startScreenMoreGamesEnabled = startScreenMoreGamesEnabled;
      this.startScreenRateUsEnabled = startScreenRateUsEnabled;
    }

    public override string ToString() =>
      $"GeneralGameSettings[alwaysRefreshBanner: {alwaysRefreshBanner}, " +
      $"showBannerScreens: {showBannerScreens.mkStringEnum()}, " +
      $"showOfferwallScreens: {showOfferwallScreens.mkStringEnum()}, " +
      $"startScreenMoreGamesEnabled: {startScreenMoreGamesEnabled}, " +
      $"startScreenRateUsEnabled: {startScreenRateUsEnabled}, ]";
  }
}
