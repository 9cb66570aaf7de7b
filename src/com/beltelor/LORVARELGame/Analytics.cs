/*
 * An analytics class with no members; Main passes a new instance to createScreen.
 */
namespace com.beltelor.LORVARELGame.Analytics {
  public class LORVARELAnalytics {}
}
