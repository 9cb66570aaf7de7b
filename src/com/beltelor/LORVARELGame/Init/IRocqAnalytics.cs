/*
 * An interface whose one member, initialize, takes and returns nothing.
 */
namespace com.beltelor.LORVARELGame.Init {
  public interface IRocqAnalytics {
    void initialize();
  }
}
