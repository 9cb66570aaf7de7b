/*
 * While gas is on and speed is under maxSpeed, each physics step pushes right plus relativeForce;
 * tilt always adds torque.
 */
using UnityEngine;

namespace Assets.Code.Cars {
  public class Car : BaseCarWithWheels {
    public float maxSpeed, wheelSpeed, wheelForce, forceRight, rotationForce;
    public Vector2 relativeForce;

    public virtual void FixedUpdate() {
      if (gas && body.velocity.magnitude < maxSpeed) body.AddForce(Vector2.right * forceRight + relativeForce);
      body.AddTorque(tilt * rotationForce);
    }
  }
}
