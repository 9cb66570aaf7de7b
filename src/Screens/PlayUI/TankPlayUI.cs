/*
 * A standard play UI with nothing added; its Init only passes the parameters on.
 */
namespace Assets.Code.Screens.PlayUI {
  public class TankPlayUI : StandardPlayUI {
    public new class Init : StandardPlayUI.Init {
      public Init(TankPlayUI backing, StandardPlayUIConstructorParams parameters) : base(backing, parameters) {}
    }
  }
}
