/*
 * Wraps a single Duration delay; ToString labels it RateUs instead of using the struct's name.
 */
using com.beltelor.LORVARELLib.Concurrent;
using com.beltelor.LORVARELLib.Configuration;
using com.beltelor.LORVARELLib.Data;
using com.beltelor.LORVARELLib.Functional;

namespace Assets.Code.Configuration {
  public struct RateUsData {
    public readonly Duration delayTime;

    public RateUsData(Duration delayTime) {
      this.delayTime = delayTime;
    }

    public override string ToString() {
      return $"RateUs[delayTime: {delayTime}, ]";
    }
  }
}
