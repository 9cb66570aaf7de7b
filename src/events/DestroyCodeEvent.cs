/*
 * Destroys the GameObject held in the serialized target field when invoked.
 */
using System;
using UnityEngine;

namespace Code.events {
  [Serializable]
  public class DestroyCodeEvent : CodeEvent {
    [SerializeField] GameObject target;

    public override void invoke() => UnityEngine.Object.Destroy(target);
  }
}
