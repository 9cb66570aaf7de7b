/*
 * Decides whether an offerwall ban mode covers a given offerwall. Both matches either side,
 * GameHandled matches only a Left value and SDKHandled matches only a Right value.
 */
using com.beltelor.LORVARELGame.AdNetworks;
using com.beltelor.LORVARELLib.Functional;

namespace Assets.Code.Configuration {
  public static class BanModeExts {
    public static bool matches(
      this ShowOfferwallScreenOpts.BanMode mode,
      Either<GameHandledOfferwallFns, SdkHandledOfferwallFns> e
    ) => (
      mode == ShowOfferwallScreenOpts.BanMode.Both ||
      (mode == ShowOfferwallScreenOpts.BanMode.GameHandled && e.isLeft) ||
      (mode == ShowOfferwallScreenOpts.BanMode.SDKHandled && e.isRight)
    );
  }
}
