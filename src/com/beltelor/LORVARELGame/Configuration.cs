/*
 * Declares two classes with no members in the configuration namespace.
 */
namespace com.beltelor.LORVARELGame.Configuration {
  public class LORVARELConfigFetcherUrls {}
  public class CfgVer {}
}
