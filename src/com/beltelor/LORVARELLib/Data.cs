/*
 * Duration wraps whole seconds, made through fromSeconds and printed like "5s".
 */
namespace com.beltelor.LORVARELLib.Data {
  public struct Duration {
    readonly int seconds;

    Duration(int seconds) { this.seconds = seconds; }

    public static Duration fromSeconds(int seconds) => new Duration(seconds);
    public override string ToString() => $"{seconds}s";
  }
}
