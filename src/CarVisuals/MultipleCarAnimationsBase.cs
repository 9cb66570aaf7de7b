/*
 * Each frame, picks the in-air animation when no wheel touches ground and the ground animation
 * otherwise; subclasses decide what each one sets.
 */
using Assets.Code.Cars;
using Spine.Unity;
using UnityEngine;

namespace Assets.Code.CarVisuals {
  public abstract class MultipleCarAnimationsBase : MonoBehaviour {
    public SkeletonAnimation skeletonAnimation;
    public BaseCarWithWheels car;

    protected abstract void setInAirAnimation(BaseCar car);
    protected abstract void setGroundAnimation(BaseCar car);

    void Update() {
      if (car.wheelsInAir) setInAirAnimation(car);
      else setGroundAnimation(car);
    }
  }
}
