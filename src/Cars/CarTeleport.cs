/*
 * Moves a body-layer object that enters this trigger to the target's position. If a velocity is
 * configured, it sets that velocity on every Rigidbody2D under the moved object.
 */
using com.beltelor.LORVARELGame.unity_serialization;
using com.beltelor.LORVARELLib.Components.Interfaces;
using UnityEngine;

namespace Assets.Code.Cars {
  class CarTeleport : MonoBehaviour, IMB_OnTriggerEnter2D {
    [SerializeField] Transform target;
    [SerializeField] UnityOptionVector2 setVelocityTo;

    public void OnTriggerEnter2D(Collider2D collision) {
      if (collision.gameObject.layer == SRLayers.Body) {
        var body = collision.attachedRigidbody;
        // A collider with no attached rigidbody has no object to move, so it is ignored.
        if (!body) return;
        var gameObject = body.gameObject;
        gameObject.transform.position = target.position;
        // This loop runs once when the option holds a value and not at all when it is empty, so
        // velocities stay as they were.
        foreach (var vel in setVelocityTo.value) {
          var childBodies = gameObject.GetComponentsInChildren<Rigidbody2D>();
          foreach (var childBody in childBodies) childBody.velocity = vel;
        }
      }
    }
  }
}
