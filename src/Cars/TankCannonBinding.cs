/*
 * Holds the cannon transform, its target graphics and the rotation bounds.
 */
using UnityEngine;

namespace Assets.Code.Cars {
  public class TankCannonBinding : MonoBehaviour {
    public Transform cannon;
    public GameObject cannonTargetGraphics;
    public float minRotateBy, maxRotateBy;
  }
}
