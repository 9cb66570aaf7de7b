/*
 * Offerwall options carry a ban mode, which ToString prints, e.g. ShowOfferwallScreenOpts[banMode:
 * GameHandled]; the two function classes have no members.
 */
namespace com.beltelor.LORVARELGame.AdNetworks {
  public struct ShowOfferwallScreenOpts {
    public enum BanMode { None, GameHandled, SDKHandled, Both }

    public readonly BanMode banMode;

    public ShowOfferwallScreenOpts(BanMode banMode) { this.banMode = banMode; }

    public override string ToString() => $"ShowOfferwallScreenOpts[banMode: {banMode}]";
  }

  public class GameHandledOfferwallFns {}
  public class SdkHandledOfferwallFns {}
}
