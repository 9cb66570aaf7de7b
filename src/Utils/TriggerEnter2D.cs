/*
 * Republishes every trigger-enter message the object receives as a stream of the entering
 * colliders, with no filtering.
 */
using System;
using com.beltelor.LORVARELLib.Reactive;
using UnityEngine;

namespace Assets.Code.Utils {
  public class TriggerEnter2D : MonoBehaviour {
    readonly Subject<Collider2D> _triggerEnter = new Subject<Collider2D>();
    public IObservable<Collider2D> triggerEnter => _triggerEnter;

    void OnTriggerEnter2D(Collider2D collision) => _triggerEnter.push(collision);
  }
}
