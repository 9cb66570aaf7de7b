/*
 * Hands out places in order of arrival. The first Body-layer collider with an attached rigidbody
 * to enter the trigger is First, and the next is Second. A body that has already finished is
 * ignored, so entering again doesn't take another place. Each new place is pushed to onFinished
 * together with its body.
 */
using System;
using System.Collections.Generic;
using com.beltelor.LORVARELLib.Functional;
using com.beltelor.LORVARELLib.Reactive;
using UnityEngine;

namespace Assets.Code.Cars {
  public enum FinishPlace { First, Second, Third, Fourth }

  /// The finish line: each car body crossing it gets the next place.
  public class FinishPlaceCounter : MonoBehaviour {
    readonly List<Rigidbody2D> finished = new List<Rigidbody2D>();
    readonly Subject<Tpl<Rigidbody2D, FinishPlace>> _onFinished = new Subject<Tpl<Rigidbody2D, FinishPlace>>();
    public IObservable<Tpl<Rigidbody2D, FinishPlace>> onFinished => _onFinished;

    void OnTriggerEnter2D(Collider2D collision) {
      var body = collision.attachedRigidbody;
      if (collision.gameObject.layer != SRLayers.Body || !body || finished.Contains(body)) return;
      finished.Add(body);
      _onFinished.push(F.t(body, (FinishPlace)(finished.Count - 1)));
    }
  }
}
