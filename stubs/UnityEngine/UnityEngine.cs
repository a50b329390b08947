// Stands in for the Unity engine, which is not rebuilt here: only the members that the game's
// scripts call, plus the frame loop (Engine.Frame) that the engine runs for them. It leaves out
// gravity and collision response (every collider acts as a trigger), and draws or plays nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public string name;
    public static GameObject Instantiate(GameObject original) => Instantiate(original, null);
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        var clone = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
        clone.transform.parent = parent;
        clone.transform.localPosition = original.transform.localPosition;
        // Copies only this object's components, field by field, so each copy shares whatever those
        // fields point to; Unity's Instantiate also clones the child objects, which this stub
        // leaves out.
        foreach (var c in original.components)
        {
            var copy = (Component)c.MemberwiseClone();
            copy.gameObject = clone;
            clone.components.Add(copy);
        }
        return clone;
    }
    public static void Destroy(GameObject obj, float t = 0) => Engine.dying[obj] = t;
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public Transform transform = new Transform();
    internal List<Component> components = new();
    public GameObject(string name)
    {
        this.name = name;
        Engine.objects.Add(this);
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }

public class Transform
{
    public Transform parent;
    public Vector3 localPosition;
    /// <summary>
    /// Adds up the parents' offsets with no rotation or scale, which Unity's Transform applies.
    /// </summary>
    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public void AddForce(Vector2 force) => velocity = velocity + force * Time.deltaTime;
}

public class Collider2D : Component
{
    public Vector2 size = new Vector2(1, 1);
    internal Vector2 min => (Vector2)transform.position + size * -0.5f;
    internal Vector2 max => (Vector2)transform.position + size * 0.5f;
}

public struct RaycastHit2D
{
    public Collider2D collider;
    public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
}

public static class Physics2D
{
    /// <summary>
    /// Returns the first crossed collider in object order, whereas Unity returns the hit nearest
    /// the start point.
    /// </summary>
    public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) => new RaycastHit2D
    {
        collider = Engine.Colliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && Crosses(start, end, c))
    };
    // The part of the segment inside the box on each axis; the segment crosses it where they meet.
    static bool Crosses(Vector2 a, Vector2 b, Collider2D c)
    {
        float from = 0, to = 1;
        return Clip(a.x, b.x - a.x, c.min.x, c.max.x, ref from, ref to)
            && Clip(a.y, b.y - a.y, c.min.y, c.max.y, ref from, ref to);
    }
    static bool Clip(float a, float d, float lo, float hi, ref float from, ref float to)
    {
        if (d == 0) return a >= lo && a <= hi;
        float t1 = (lo - a) / d, t2 = (hi - a) / d;
        from = Math.Max(from, Math.Min(t1, t2));
        to = Math.Min(to, Math.Max(t1, t2));
        return from <= to;
    }
}

public struct LayerMask
{
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
}

public struct Color { public static Color blue; }

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
}

/// <summary>
/// Every frame lasts a fixed 0.02 seconds here; in Unity, deltaTime changes from frame to frame.
/// </summary>
public static class Time { public const float deltaTime = 0.02f; }

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
}

public static class Application
{
    public static bool isQuitting;
    public static void Quit() => isQuitting = true;
}

public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

public enum KeyCode { Space, F, LeftArrow, RightArrow }

public static class Input
{
    // The host sets the keys held in each frame.
    public static HashSet<KeyCode> held = new();
    static HashSet<KeyCode> last = new();
    public static bool anyKeyDown => held.Any(GetKeyDown);
    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);
    /// <summary>
    /// Ignores the axis name and jumps straight to -1, 0 or 1, without the smoothing Unity applies
    /// to keyboard axes.
    /// </summary>
    public static float GetAxis(string axisName) =>
        (held.Contains(KeyCode.RightArrow) ? 1 : 0) - (held.Contains(KeyCode.LeftArrow) ? 1 : 0);
    internal static void EndFrame() => last = new HashSet<KeyCode>(held);
}

// The engine's part: the loaded scene's objects and one frame of play.
public static class Engine
{
    public static List<GameObject> objects = new();
    internal static Dictionary<GameObject, float> dying = new();
    internal static HashSet<Component> started = new();
    internal static HashSet<(Collider2D, Collider2D)> touching = new();
    internal static IEnumerable<Collider2D> Colliders() => objects.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null);
    static IEnumerable<MonoBehaviour> Scripts(GameObject obj) => obj.components.OfType<MonoBehaviour>();

    static void Call(IEnumerable<MonoBehaviour> scripts, string method, params object[] args)
    {
        foreach (var script in scripts.ToList())
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
    }
    public static void Frame()
    {
        var scripts = objects.SelectMany(Scripts).ToList();
        Call(scripts.Where(started.Add), "Start");
        Call(scripts, "Update");

        foreach (var body in objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            body.transform.position += (Vector3)(body.velocity * Time.deltaTime);

        var colliders = Colliders().ToList();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider2D a = colliders[i], b = colliders[j];
                if (a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y)
                {
                    if (!touching.Add((a, b))) continue;
                    Call(Scripts(a.gameObject), "OnTriggerEnter2D", b);
                    Call(Scripts(b.gameObject), "OnTriggerEnter2D", a);
                }
                else touching.Remove((a, b));
            }

        foreach (var obj in dying.Keys.ToList())
            if ((dying[obj] -= Time.deltaTime) < 0)
            {
                objects.Remove(obj);
                dying.Remove(obj);
            }
        SceneManager.Change();
        Input.EndFrame();
    }
}
