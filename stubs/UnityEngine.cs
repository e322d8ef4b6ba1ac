// A plain stand-in for the Unity engine, which can't run here: the members that the scripts call
// and the engine's part they rely on. No physics, rendering or sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector2(float x, float y) {
    public static Vector2 up => new(0, 1);
    public static Vector2 zero => default;
    public Vector2 normalized {
        get {
            float length = MathF.Sqrt(x * x + y * y);
            // Only an exactly zero vector gives zero here, unlike Unity, which also gives zero for
            // any length up to about 1e-5.
            return length == 0 ? zero : new(x / length, y / length);
        }
    }
    public static Vector2 operator *(Vector2 v, float d) => new(v.x * d, v.y * d);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public override string ToString() => $"({x}, {y})";
}

public record struct Vector3(float x, float y, float z);
public record struct Color(float r, float g, float b);
public record struct Bounds(Vector3 center, Vector3 size);
public class SerializeFieldAttribute : Attribute { }
public class AudioClip { }

public static class Debug {
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Random {
    static readonly System.Random random = new();
    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}

// The engine's loop: the example and the tests run the frames, as the host would.
public static class Engine {
    internal static readonly List<MonoBehaviour> behaviours = new();
    internal static float time;

    public static void Reset() {
        behaviours.Clear();
        time = 0;
    }

    public static void Frame(float seconds) {
        time += seconds;
        foreach (var b in behaviours.ToArray().Where(b => b.gameObject.activeSelf)) {
            if (!b.started) {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var invoke in b.invokes.ToArray()) {
                for (; invoke.due <= time && b.invokes.Contains(invoke); invoke.due += invoke.repeat) {
                    Call(b, invoke.method);
                }
            }
            Call(b, "Update");
        }
    }

    internal static void Call(object target, string method, object value = null) {
        var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        try {
            m?.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
        } catch (TargetInvocationException e) {
            Debug.Log(e.InnerException);
        }
    }
}

public class GameObject {
    public string name;
    public bool activeSelf { get; private set; } = true;
    readonly List<Component> components = new();

    public GameObject(string name, params Type[] types) {
        this.name = name;
        foreach (var type in types.Prepend(typeof(Transform))) {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) {
                Engine.behaviours.Add(behaviour);
                Engine.Call(behaviour, "Awake");
            }
        }
    }

    public Transform transform => (Transform)components[0];
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;

    /// <summary>
    /// A method that no component has is skipped in silence here, unlike Unity, whose default
    /// requires a receiver and logs an error.
    /// </summary>
    public void SendMessage(string methodName, object value) {
        foreach (var component in components.ToArray()) {
            Engine.Call(component, methodName, value);
        }
    }
}

public class Component {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string name => gameObject.name;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component {
    internal class Invocation {
        public string method;
        public float due, repeat;
    }
    internal bool started;
    internal readonly List<Invocation> invokes = new();

    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        invokes.Add(new Invocation { method = methodName, due = Engine.time + time, repeat = repeatRate });
    public void CancelInvoke() => invokes.Clear();
}

public class Transform : Component {
    public Vector3 position;
    readonly List<Transform> children = new();
    public Transform GetChild(int index) => children[index];
    /// <summary>
    /// Only appends to the new parent's children and never removes the child from an earlier
    /// parent, unlike Unity, which moves it.
    /// </summary>
    public void SetParent(Transform parent) => parent.children.Add(this);
}

public class Rigidbody2D : Component {
    public Vector2 velocity;
}

public class SpriteRenderer : Component {
    public Color color;
}

public class Collider2D : Component {
    public Bounds bounds;
}

public class Collision2D {
    public Collider2D collider;
    public GameObject gameObject => collider.gameObject;
    public Transform transform => collider.transform;
}

public class AudioSource : Component {
    public void Play() => Debug.Log(name + " sound played");
    public void PlayOneShot(AudioClip clip) => Debug.Log(name + " sound played once");
}
