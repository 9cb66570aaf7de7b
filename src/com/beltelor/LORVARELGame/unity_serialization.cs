/*
 * UnityOption stores an optional value as two serialized fields; value yields _value only while
 * isSome is true.
 */
using System;
using com.beltelor.LORVARELLib.Functional;
using UnityEngine;

namespace com.beltelor.LORVARELGame.unity_serialization {
  [Serializable]
  public class UnityOption<A> {
    [SerializeField] bool isSome;
    [SerializeField] A _value;

    public Option<A> value => isSome ? F.some(_value) : F.none<A>();
  }

  [Serializable]
  public class UnityOptionVector2 : UnityOption<Vector2> {}

  public class UnityOptionGraphicStyle {}
}
