/*
 * The home click event is a single shared instance, since its constructor is private.
 */
namespace Assets.Code.Screens.Events {
  public abstract class ScreenEvent {}

  public class ScreenEventHomeClicked : ScreenEvent {
    public static readonly ScreenEventHomeClicked instance = new ScreenEventHomeClicked();
    ScreenEventHomeClicked() {}
  }
}
