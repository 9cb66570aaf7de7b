/*
 * Each hit lowers the hit points and raises onHit. onDestroy fires only when the count reaches
 * exactly zero, so a target with 2 points fires it on the second hit.
 */
using Code.events;
using UnityEngine;
using com.beltelor.LORVARELLib.Extensions;

namespace Assets.Code.Transformers {
  public class Target : MonoBehaviour {
    [SerializeField] private int hitPoints = 1;
    [SerializeField, AdvancedInspector.CreateDerived] CodeEvent[] onHit, onDestroy;

    public void hit() {
      hitPoints--;
      onHit.invoke();
      if (hitPoints == 0) onDestroy.invoke();
    }
  }
}
