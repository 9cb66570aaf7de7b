/*
 * The car counts as in the air when no wheel touches the Ground layer.
 */
using System.Linq;
using UnityEngine;

namespace Assets.Code.Cars {
  public class BaseCarWithWheels : BaseCar {
    public Rigidbody2D[] wheels;

    public bool wheelsInAir => !wheels.Any(w => w.IsTouchingLayers(SRLayers.Ground.mask));
  }
}
