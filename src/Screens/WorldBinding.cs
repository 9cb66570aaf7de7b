/*
 * Exposes the world's timer object, which refreshTimers hides after a won level.
 */
using UnityEngine;

namespace Assets.Code.Screens {
  public class WorldBinding : MonoBehaviour {
    public GameObject timer;
  }
}
