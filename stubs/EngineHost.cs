// Stand-in for the engine's own loop and scene loading, for the example and the tests; not an
// engine API. The engine finds its messages (Awake, FixedUpdate, Update, OnTriggerEnter2D...) by
// name, whatever their visibility, and so does this.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.EventSystems;

namespace UnityEngine {
  public static class EngineHost {
    internal static readonly List<GameObject> all = new List<GameObject>();
    public static IEnumerable<GameObject> objects => all;

    /// One frame of dt seconds, with one physics step: Awake once for behaviours that have not
    /// had it, then FixedUpdate, Update, and the coroutines, which resume after a yield.
    public static void frame(float dt) {
      Time.deltaTime = Time.fixedDeltaTime = dt;
      var live = all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
      foreach (var b in live.Where(b => !b.awoken)) {
        b.awoken = true;
        call(b, "Awake");
      }
      foreach (var message in new[] { "FixedUpdate", "Update" })
        foreach (var b in live) if (b.isActiveAndEnabled) call(b, message);
      foreach (var b in live)
        foreach (var c in b.running.ToList())
          if (b.isActiveAndEnabled && b.running.Contains(c) && !c.routine.MoveNext()) b.running.Remove(c);
    }

    /// Writes a serialized field, as a scene load does.
    public static void set(object obj, string field, object value) =>
      fields(obj.GetType()).First(f => f.Name == field).SetValue(obj, value);

    public static void trigger(GameObject receiver, Collider2D other, bool enter) {
      foreach (var b in receiver.components.OfType<MonoBehaviour>().ToList())
        call(b, enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", other);
    }

    /// A touch going down on go, or coming up: up then click.
    public static void pointer(GameObject go, bool down) {
      var e = new PointerEventData();
      if (down) foreach (var h in go.components.OfType<IPointerDownHandler>().ToList()) h.OnPointerDown(e);
      else {
        foreach (var h in go.components.OfType<IPointerUpHandler>().ToList()) h.OnPointerUp(e);
        foreach (var h in go.components.OfType<IPointerClickHandler>().ToList()) h.OnPointerClick(e);
      }
    }

    const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    static IEnumerable<Type> lineage(Type t) {
      for (; t != null; t = t.BaseType) yield return t;
    }

    static IEnumerable<FieldInfo> fields(Type t) => lineage(t).SelectMany(x => x.GetFields(declared));

    static void call(object target, string name, params object[] args) =>
      lineage(target.GetType()).SelectMany(t => t.GetMethods(declared))
        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length)?.Invoke(target, args);

    static IEnumerable<FieldInfo> serialized(Type t) =>
      fields(t).Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)));

    static object create(Type t) =>
      t.GetConstructor(declared, Type.EmptyTypes) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

    /// As the engine does for a new component: null serialized strings, arrays, lists and
    /// serializable classes get an empty value.
    internal static void fill(object o) {
      foreach (var f in serialized(o.GetType()).Where(f => f.GetValue(o) == null)) {
        var t = f.FieldType;
        f.SetValue(o,
          t == typeof(string) ? "" :
          t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) :
          typeof(IList).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract ? create(t) :
          null);
      }
    }

    /// Copies the serialized fields of from into to, pointing references at their clones.
    internal static void copy(object from, object to, Dictionary<object, object> map) {
      foreach (var f in serialized(from.GetType())) f.SetValue(to, remap(f.GetValue(from), map));
    }

    static object remap(object v, Dictionary<object, object> map) {
      if (v == null || v is string || v.GetType().IsValueType) return v;
      if (v is Object) return map.TryGetValue(v, out var clone) ? clone : v;
      if (v is Array a) {
        var c = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
        for (var i = 0; i < a.Length; i++) c.SetValue(remap(a.GetValue(i), map), i);
        return c;
      }
      if (v is IList l) {
        var c = (IList)create(v.GetType());
        foreach (var x in l) c.Add(remap(x, map));
        return c;
      }
      var copied = create(v.GetType());
      copy(v, copied, map);
      return copied;
    }
  }
}
