/*
 * Extension helpers for arrays, any IEnumerable and GameObjects.
 */
using System;
using System.Collections;
using System.Linq;
using com.beltelor.LORVARELLib.Functional;
using UnityEngine;

namespace com.beltelor.LORVARELLib.Extensions {
  public static class ArrayExts {
    public static B[] map<A, B>(this A[] array, Func<A, B> f) => array.Select(f).ToArray();

    public static Option<A> random<A>(this A[] array) =>
      array.Length == 0 ? F.none<A>() : F.some(array[Random.Shared.Next(array.Length)]);
  }

  public static class EnumerableExts {
    /// "[a, b]"
    public static string mkStringEnum(this IEnumerable enumerable) => $"[{string.Join(", ", enumerable.Cast<object>())}]";
  }

  public static class GameObjectExts {
    /// <summary>
    /// Adds only when GetComponent finds none, so repeated calls return the same component.
    /// </summary>
    public static T EnsureComponent<T>(this GameObject go) where T : Component => go.GetComponent<T>() ?? go.AddComponent<T>();
  }
}
