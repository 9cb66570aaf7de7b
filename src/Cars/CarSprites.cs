/*
 * A component with no members; TransformerPlayUI searches its children for the transforming parts.
 */
using UnityEngine;

namespace Assets.Code.Cars {
  public class CarSprites : MonoBehaviour {}
}
