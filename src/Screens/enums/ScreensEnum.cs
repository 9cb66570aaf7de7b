/*
 * Names three screens: start, play and level finished.
 */
namespace Assets.Code.Screens.enums {
  public enum ScreensEnum { Start, Play, LevelFinished }
}
