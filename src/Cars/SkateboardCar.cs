/*
 * After Car's driving step, each physics step records whether the body touches the Rail layer and
 * exposes it read-only.
 */
using com.beltelor.LORVARELLib.Reactive;

namespace Assets.Code.Cars {
  public class SkateboardCar : Car {
    readonly IRxRef<bool> _isRailing = RxRef.a(false);
    public IRxVal<bool> isRailing => _isRailing;

    public override void FixedUpdate() {
      base.FixedUpdate();
      _isRailing.value = body.IsTouchingLayers(SRLayers.Rail.mask);
    }
  }
}
