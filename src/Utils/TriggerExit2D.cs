/*
 * Republishes every trigger-exit message the object receives as a stream of the leaving colliders,
 * with no filtering.
 */
using System;
using com.beltelor.LORVARELLib.Reactive;
using UnityEngine;

namespace Assets.Code.Utils {
  public class TriggerExit2D : MonoBehaviour {
    readonly Subject<Collider2D> _triggerExit = new Subject<Collider2D>();
    public IObservable<Collider2D> triggerExit => _triggerExit;

    void OnTriggerExit2D(Collider2D collision) => _triggerExit.push(collision);
  }
}
