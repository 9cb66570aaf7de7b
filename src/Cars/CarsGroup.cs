/*
 * A create-menu asset that holds a list of car sprite sets.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Code.Cars {
  [CreateAssetMenu(menuName = "Cars Group")]
  [AdvancedInspector.AdvancedInspector]
  public class CarsGroup : ScriptableObject {
    public List<CarSprites> carList;
  }
}
