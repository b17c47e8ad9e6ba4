// A plain stand-in for the Unity engine, which cannot run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

/// <summary>
/// Here == compares exactly, unlike Unity's Vector3, where == allows a tiny tolerance.
/// </summary>
public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => new();
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

/// <summary>
/// In this stub identity is left all zero, unlike Unity, where it is (0, 0, 0, 1).
/// </summary>
public struct Quaternion { public static Quaternion identity; }
public record struct Color(float r, float g, float b, float a);
public enum KeyCode { B }
public enum ForceMode { Force, Acceleration }
public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public static class Random
{
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
    public static float InverseLerp(float a, float b, float v) => Math.Clamp((v - a) / (b - a), 0, 1);

    // Gradient noise: the four nearest whole points add random slopes.
    public static float PerlinNoise(float x, float y)
    {
        float sum = 0.5f;
        for (int c = 0; c < 4; c++)
        {
            int i = (int)MathF.Floor(x) + c % 2, j = (int)MathF.Floor(y) + c / 2;
            uint h = (uint)(i * 374761393 + j * 668265263);
            double angle = (h ^ h >> 13) * 1274126177 / 683565275.6;
            sum += Fade(x - i) * Fade(y - j) * (float)(Math.Cos(angle) * (x - i) + Math.Sin(angle) * (y - j)) * 0.7071f;
        }
        return sum;
    }
    static float Fade(float d)
    {
        d = 1 - Math.Abs(d);
        return d * d * d * (d * (d * 6 - 15) + 10);
    }
}

public static class Time
{
    public static float timeScale = 1;
    /// <summary>
    /// Every frame lasts a fixed sixtieth of a second times timeScale, unlike Unity, where
    /// deltaTime follows the real frame time.
    /// </summary>
    public static float deltaTime => timeScale / 60;
}

public static class Input
{
    public static KeyCode? keyDown;
    public static Dictionary<string, float> axes = new();
    public static bool GetKeyDown(KeyCode key) => keyDown == key;
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public class GameObject
{
    public string name, tag;
    public bool activeSelf = true;
    public Transform transform;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        (this.name, transform) = (name, AddComponent<Transform>());
        SceneManager.objects.Add(this);
    }
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component, new()
    {
        components.Add(new T { gameObject = this });
        return (T)components.Last();
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => SceneManager.objects.Find(o => o.activeSelf && o.name == name);
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string name => gameObject.name;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var go = new GameObject(original.name + "(Clone)") { tag = original.tag };
        go.transform.position = position;
        foreach (var c in original.components.Skip(1).Select(c => (Component)c.MemberwiseClone()))
        {
            (c.gameObject = go).components.Add(c);
            if (c is Renderer r) r.material = new() { color = r.material.color };
        }
        return go;
    }
}

public class Transform : Component
{
    public Vector3 position;
    public List<Transform> children = new();
    /// <summary>
    /// Only adds to the new parent's list, unlike Unity, where a transform leaves its old parent
    /// and has at most one.
    /// </summary>
    public void SetParent(Transform parent) => parent.children.Add(this);
    public List<Transform>.Enumerator GetEnumerator() => children.GetEnumerator();
}

public class MonoBehaviour : Component
{
    internal bool started;
    List<IEnumerator> coroutines;

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext()) (coroutines ??= new()).Add(routine);
    }
    internal void StepCoroutines() => coroutines?.RemoveAll(c => !c.MoveNext());
    internal void Call(string method, params object[] args) => GetType()
        .GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Material { public Color color; }
public class Renderer : Component { public Material material = new(); }

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool useGravity = true;
    public float drag;
    /// <summary>
    /// The mode is ignored and no mass is used, unlike Unity, where Force divides by mass and
    /// Acceleration does not.
    /// </summary>
    public void AddForce(Vector3 force, ForceMode mode = 0) => velocity = velocity + force * Time.deltaTime;
}

public class Collider : Component { }
public class BoxCollider : Collider { public Vector3 size = new(1, 1, 1); }
public class SphereCollider : Collider { public float radius = 0.5f; }
public record struct ContactPoint(Collider otherCollider);
public class Collision : List<ContactPoint> { }

public static class Physics
{
    static HashSet<(Collider, Collider)> touching = new();

    /// <summary>
    /// Spheres are measured as cubes of their radius here, unlike Unity, which tests the true
    /// sphere shape.
    /// </summary>
    static Vector3 Extents(Collider c) => c is BoxCollider b ? b.size * 0.5f : new Vector3(1, 1, 1) * ((SphereCollider)c).radius;

    static float Gap(Vector3 p, Collider c, Vector3 e)
    {
        Vector3 q = c.transform.position, f = Extents(c) + e;
        float x = Math.Max(Math.Abs(p.x - q.x) - f.x, 0), y = Math.Max(Math.Abs(p.y - q.y) - f.y, 0);
        float z = Math.Max(Math.Abs(p.z - q.z) - f.z, 0);
        return x * x + y * y + z * z;
    }

    public static Collider[] OverlapSphere(Vector3 position, float radius) =>
        SceneManager.Active<Collider>().Where(c => Gap(position, c, new()) <= radius * radius).ToArray();

    internal static void Step()
    {
        var (now, colliders) = (new HashSet<(Collider, Collider)>(), SceneManager.Active<Collider>());
        foreach (var rb in SceneManager.Active<Rigidbody>())
        {
            var (a, t) = (rb.GetComponent<Collider>(), rb.transform);
            if (rb.useGravity) rb.velocity.y -= 9.81f * Time.deltaTime;
            rb.velocity = rb.velocity * (1 - rb.drag * Time.deltaTime);
            if (a == null || rb.velocity == Vector3.zero) continue;
            t.position = t.position + rb.velocity * Time.deltaTime;
            foreach (var c in colliders.Where(c => c != a && Gap(t.position, c, Extents(a)) == 0))
            {
                if (rb.useGravity && t.position.y > c.transform.position.y)
                    (t.position.y, rb.velocity.y) = (c.transform.position.y + Extents(c).y + Extents(a).y, 0);
                now.UnionWith(new[] { (a, c), (c, a) });
            }
        }
        foreach (var (a, c) in now.Except(touching))
            foreach (var s in a.gameObject.components.OfType<MonoBehaviour>())
                s.Call("OnCollisionEnter", new Collision { new(c) });
        touching = now;
    }
}
