// Stand-in for the Unity engine (UnityEngine with its UI, Serialization and EventSystems parts):
// only the members the game calls, so that its code runs without the engine. No rendering, no
// physics solver: bodies change velocity by the forces given, and contacts are set by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
  public class Object {
    string _name;
    internal bool destroyed;
    public virtual string name { get => _name; set => _name = value; }
    /// <summary>
    /// Only this conversion checks destroyed; == stays reference equality here, so a destroyed
    /// object is not == null, unlike Unity, which overloads == to say it is.
    /// </summary>
    public static implicit operator bool(Object o) => o != null && !o.destroyed;

    public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

    /// Clones original's whole GameObject; references inside it point into the clone.
    public static T Instantiate<T>(T original, Transform parent) where T : Object {
      var map = new Dictionary<object, object>();
      var root = original as GameObject ?? (original as Component).gameObject;
      root.clone(map, parent).name = root.name + "(Clone)";
      foreach (var pair in map) if (pair.Key is Component) EngineHost.copy(pair.Key, pair.Value, map);
      return (T)map[original];
    }

    /// <summary>
    /// Destruction happens at once here, unlike Unity, which finishes it after the current Update
    /// loop; an Object that is neither a Component nor a GameObject throws here.
    /// </summary>
    public static void Destroy(Object o) {
      if (o is Component c) {
        c.destroyed = true;
        c.gameObject.components.Remove(c);
        return;
      }
      var go = (GameObject)o;
      foreach (var g in go.walk(true).ToList()) {
        g.destroyed = true;
        g.components.ForEach(x => x.destroyed = true);
        EngineHost.all.Remove(g);
      }
      go.transform.setParent(null);
    }
  }

  public sealed class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    public readonly Transform transform;
    public int layer;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

    public GameObject(string name) {
      this.name = name;
      transform = AddComponent<Transform>();
      EngineHost.all.Add(this);
    }

    /// <summary>
    /// Only sets the flag; unlike Unity, no OnEnable or OnDisable is sent.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    /// <summary>
    /// Awake is not called here, unlike Unity, which calls it at once on an active object.
    /// </summary>
    public T AddComponent<T>() where T : Component {
      var c = (T)Activator.CreateInstance(typeof(T), true);
      c.gameObject = this;
      components.Add(c);
      EngineHost.fill(c);
      return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
    public T[] GetComponentsInChildren<T>() => walk(false).SelectMany(g => g.components.OfType<T>()).ToArray();

    internal IEnumerable<GameObject> walk(bool includeInactive) =>
      includeInactive || activeInHierarchy
        ? new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.walk(includeInactive)))
        : Enumerable.Empty<GameObject>();

    internal GameObject clone(Dictionary<object, object> map, Transform parent) {
      var c = new GameObject(name) { layer = layer, tag = tag, activeSelf = activeSelf };
      c.transform.setParent(parent);
      map[this] = c;
      map[transform] = c.transform;
      foreach (var x in components.Skip(1)) {
        var n = (Component)Activator.CreateInstance(x.GetType(), true);
        n.gameObject = c;
        c.components.Add(n);
        map[x] = n;
      }
      foreach (var t in transform.children) t.gameObject.clone(map, c.transform);
      return c;
    }
  }

  public class Component : Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public bool CompareTag(string tag) => gameObject.tag == tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
  }

  public class Behaviour : Component {
    public bool enabled = true;
    public bool isActiveAndEnabled => this && enabled && gameObject.activeInHierarchy;
  }

  public class MonoBehaviour : Behaviour {
    internal readonly List<Coroutine> running = new List<Coroutine>();
    internal bool awoken;

    /// <summary>
    /// Every yielded value waits exactly one host frame here; Unity treats instructions such as
    /// WaitForSeconds differently.
    /// </summary>
    public Coroutine StartCoroutine(IEnumerator routine) {
      var c = new Coroutine { routine = routine };
      if (routine.MoveNext()) running.Add(c);
      return c;
    }

    public void StopCoroutine(Coroutine routine) => running.Remove(routine);
  }

  public sealed class Coroutine {
    internal IEnumerator routine;
  }

  public class Transform : Component {
    internal readonly List<Transform> children = new List<Transform>();
    Transform _parent;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;

    public Transform parent {
      get => _parent;
      set {
        var p = position;
        var r = rotation;
        setParent(value);
        position = p;
        rotation = r;
      }
    }

    internal void setParent(Transform p) {
      _parent?.children.Remove(this);
      _parent = p;
      p?.children.Add(this);
    }

    public Vector3 position {
      get => _parent ? _parent.position + _parent.rotation * localPosition : localPosition;
      set => localPosition = _parent ? _parent.rotation.inverse * (value - _parent.position) : value;
    }

    public Quaternion rotation {
      get => _parent ? _parent.rotation * localRotation : localRotation;
      set => localRotation = _parent ? _parent.rotation.inverse * value : value;
    }

    public void Translate(Vector3 translation) => position += rotation * translation;
  }

  public enum ForceMode2D { Force, Impulse }

  public class Rigidbody2D : Component {
    public Vector2 velocity;
    public float angularVelocity;
    /// The colliders this body touches; the host fills it, as the physics engine would.
    public List<Collider2D> contacts = new List<Collider2D>();

    /// <summary>
    /// No mass here: the change is force times fixedDeltaTime, or the force itself for Impulse,
    /// where Unity divides by the body's mass.
    /// </summary>
    public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
      velocity += force * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
    public void AddTorque(float torque) => angularVelocity += torque * Time.fixedDeltaTime;
    public bool IsTouchingLayers(int layerMask) =>
      contacts.Any(c => c.isActiveAndEnabled && (layerMask & 1 << c.gameObject.layer) != 0);
  }

  public class Collider2D : Behaviour {
    public Rigidbody2D attachedRigidbody {
      get {
        for (var t = transform; t; t = t.parent)
          if (t.GetComponent<Rigidbody2D>() is { } body) return body;
        return null;
      }
    }
  }

  public class ParticleSystem : Component {
    bool emitting = true;
    public EmissionModule emission => new EmissionModule { system = this };

    public struct EmissionModule {
      internal ParticleSystem system;
      public bool enabled { get => system.emitting; set => system.emitting = value; }
    }
  }

  public class ScriptableObject : Object {}
  public class AudioClip : Object {}

  public class AudioSource : Behaviour {
    /// No sound device here: prints the clip's name.
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) =>
      Console.WriteLine($"Sound: {clip.name}");
  }

  public class SerializeField : Attribute {}
  public class CreateAssetMenu : Attribute {
    public string menuName;
  }

  public static class Time {
    public static float deltaTime, fixedDeltaTime;
  }

  public static class Mathf {
    public static float Abs(float f) => Math.Abs(f);
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    public static float InverseLerp(float a, float b, float value) => a == b ? 0 : Clamp((value - a) / (b - a), 0, 1);
  }

  public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 right => new Vector2(1, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public override string ToString() => $"({x:0.##}, {y:0.##})";
  }

  public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new Vector3();
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 right => new Vector3(1, 0, 0);
    public float sqrMagnitude => x * x + y * y + z * z;
    public Vector3 normalized => sqrMagnitude > 1e-10f ? this * (1 / MathF.Sqrt(sqrMagnitude)) : zero;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    internal static Vector3 cross(Vector3 a, Vector3 b) =>
      new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
  }

  public struct Quaternion {
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);
    internal Quaternion inverse => new Quaternion(-x, -y, -z, w);

    /// Degrees; rotates around z, then x, then y, as the engine does.
    public static Quaternion Euler(float x, float y, float z) => axis(0, 1, 0, y) * axis(1, 0, 0, x) * axis(0, 0, 1, z);
    public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

    static Quaternion axis(float ax, float ay, float az, float degrees) {
      var s = MathF.Sin(degrees * MathF.PI / 360);
      return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(degrees * MathF.PI / 360));
    }

    /// Turns z toward forward, keeping y up.
    public static Quaternion LookRotation(Vector3 forward) {
      if (forward.sqrMagnitude == 0) return identity;
      var f = forward.normalized;
      return Euler(-MathF.Asin(Math.Clamp(f.y, -1, 1)) * 180 / MathF.PI, MathF.Atan2(f.x, f.z) * 180 / MathF.PI, 0);
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
      a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
      a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
      a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
      a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z
    );

    public static Vector3 operator *(Quaternion q, Vector3 v) {
      var u = new Vector3(q.x, q.y, q.z);
      var t = Vector3.cross(u, v) * 2;
      return v + t * q.w + Vector3.cross(u, t);
    }
  }
}

namespace UnityEngine.UI {
  public class Image : MonoBehaviour {
    public float fillAmount = 1;
  }
}

namespace UnityEngine.Serialization {
  public class FormerlySerializedAs : Attribute {
    public FormerlySerializedAs(string oldName) {}
  }
}

namespace UnityEngine.EventSystems {
  public class PointerEventData {}
  public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
  public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
  public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}
