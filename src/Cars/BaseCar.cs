/*
 * Holds a car's body, its sprites and the input that driving reads.
 */
using UnityEngine;

namespace Assets.Code.Cars {
  public class BaseCar : MonoBehaviour {
    public Rigidbody2D body;
    public CarSprites carSprites;
    /// The player's input.
    public bool gas;
    public float tilt;
  }
}
