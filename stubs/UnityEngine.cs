// Stand-in for the Unity engine: the members that the scripts call, and a player loop that the host
// runs a frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    internal virtual bool Alive => true;

    public static implicit operator bool(Object o) => o != null && o.Alive;

    public static void Destroy(GameObject o) => PlayerLoop.destroys.Add(o);

    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        // Runs the prefab's build function to make a fresh object, where Unity clones the
        // original's current state.
        var copy = original.build();
        copy.transform.parent = parent;
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    internal override bool Alive => gameObject;

    public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);
}

public class MonoBehaviour : Component
{
    internal HashSet<string> called = new();

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
            PlayerLoop.routines.Add((this, routine));
    }
}

public class GameObject : Object
{
    public Transform transform;
    public bool activeSelf = true;
    internal bool destroyed;
    internal Func<GameObject> build;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        PlayerLoop.objects.Add(this);
    }

    // A prefab is kept as the function that builds it, outside the scene.
    public GameObject(Func<GameObject> build) => this.build = build;

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    internal override bool Alive => !destroyed && (transform.parent == null || transform.parent.gameObject);

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    /// <summary>
    /// options is ignored, so a missing method is skipped silently even with RequireReceiver, where
    /// Unity logs an error.
    /// </summary>
    public void SendMessage(string method, object value = null, SendMessageOptions options = default)
    {
        foreach (var component in components)
        {
            var m = PlayerLoop.Method(component, method);
            m?.Invoke(component, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
}

public class Transform : Component
{
    const float Degrees = 180 / MathF.PI;
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion localRotation;

    public List<Transform> children => PlayerLoop.objects.Select(g => g.transform).Where(t => t.parent == this).ToList();

    // Parents are neither rotated nor scaled here, so a position is the sum along them.
    public Vector3 position => parent == null ? localPosition : parent.position + localPosition;

    public Vector3 localEulerAngles => localRotation.eulerAngles;

    public Vector3 forward
    {
        get
        {
            float x = localEulerAngles.x / Degrees, y = localEulerAngles.y / Degrees;
            return new Vector3(MathF.Cos(x) * MathF.Sin(y), -MathF.Sin(x), MathF.Cos(x) * MathF.Cos(y));
        }
    }

    public void LookAt(Transform target)
    {
        var d = target.position - position;
        localRotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * Degrees, MathF.Atan2(d.x, d.z) * Degrees, 0);
    }
}

public struct Vector2
{
    public float x, y;

    public static Vector2 operator *(Vector2 a, float f) => new() { x = a.x * f, y = a.y * f };
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);

    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
}

public struct Quaternion
{
    public Vector3 eulerAngles;

    public static Quaternion Euler(float x, float y, float z) => new() { eulerAngles = new(x, y, z) };
}

public static class Time
{
    public static float deltaTime, timeScale = 1;
}

public static class Random
{
    static readonly System.Random random = new();

    public static Vector2 insideUnitCircle
    {
        get
        {
            float angle = random.NextSingle() * 2 * MathF.PI, r = MathF.Sqrt(random.NextSingle());
            return new Vector2 { x = r * MathF.Cos(angle), y = r * MathF.Sin(angle) };
        }
    }
}

public static class Screen
{
    public static int sleepTimeout;
}

public static class SleepTimeout
{
    public const int NeverSleep = -1;
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

public class AsyncOperation
{
    public bool isDone;
}

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public static class PlayerPrefs
{
    static readonly Dictionary<string, int> ints = new();

    public static int GetInt(string key) => ints.GetValueOrDefault(key);

    /// <summary>
    /// Values live only in memory and are lost when the process ends, unlike Unity, which saves
    /// them between runs.
    /// </summary>
    public static void SetInt(string key, int value) => ints[key] = value;
}

public class AudioClip : Object;

public class AudioSource : Component
{
    public AudioClip clip;
    public bool isPlaying;

    /// <summary>
    /// Only sets isPlaying; unlike Unity, no sound is played.
    /// </summary>
    public void Play() => isPlaying = true;

    public void Stop() => isPlaying = false;
}

public class Collider : Component;

public class SphereCollider : Collider
{
    public float radius;
}

public struct RaycastHit
{
    public Collider collider;
}

public static class Physics
{
    /// <summary>
    /// Only SphereColliders on active objects count, unlike Unity, which also hits boxes, meshes
    /// and other collider types.
    /// </summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
    {
        hit = default;
        var nearest = float.MaxValue;
        foreach (var sphere in PlayerLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<SphereCollider>())
        {
            var to = sphere.transform.position - origin;
            var along = Vector3.Dot(to, direction);
            if (along > 0 && along < nearest && Vector3.Dot(to, to) - along * along <= sphere.radius * sphere.radius)
            {
                nearest = along;
                hit.collider = sphere;
            }
        }
        return hit.collider != null;
    }
}

public static class PlayerLoop
{
    internal static List<GameObject> objects = new();
    internal static List<GameObject> destroys = new();
    internal static List<(MonoBehaviour owner, IEnumerator routine)> routines = new();

    public static void RunFrame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        Run("Awake", true);
        Run("Start", true);
        Run("Update", false);
        foreach (var r in routines.ToList())
        {
            if (!r.owner || r.routine.Current is not AsyncOperation { isDone: false } && !r.routine.MoveNext())
                routines.Remove(r);
        }
        destroys.ForEach(g => g.destroyed = true);
        destroys.Clear();
        objects.RemoveAll(g => !g);
        SceneManagement.SceneManager.LoadPending();
    }

    internal static MethodInfo Method(object target, string name) =>
        target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

    // Each phase finishes for every behaviour before the next begins, so all wake before any starts.
    static void Run(string method, bool once)
    {
        foreach (var b in objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()
            .Where(b => b.gameObject.activeInHierarchy && (!once || b.called.Add(method))))
        {
            Method(b, method)?.Invoke(b, null);
        }
    }
}
