// A plain stand-in for the Unity engine (UnityEngine), not Unity itself: only the members that the
// scripts, the example and the tests call. No renderer, sound or physics simulation; Engine.Frame runs
// one frame of the game, and the host (the example) delivers the contacts with SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public string name;

    // The copy joins the scene; a field that pointed at the original or one of its components
    // points at the copy's own
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The copy keeps the original's name here; Unity appends "(Clone)".
        var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
        copy.components = original.components.Select(c => c.Copy()).ToList();
        foreach (var c in copy.components)
        {
            foreach (var field in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object value = field.GetValue(c);
                int own = original.components.IndexOf(value as Component);
                if (value == original)
                    field.SetValue(c, copy);
                else if (own >= 0)
                    field.SetValue(c, copy.components[own]);
            }
        }
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }

    // The object leaves the scene at the end of the frame, or after t seconds of game time
    public static void Destroy(GameObject obj, float t = 0f)
    {
        Engine.doomed[obj] = Time.time + t;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public bool activeSelf = true;
    internal List<Component> components = new List<Component>();

    // A new object joins the scene, as in Unity; the host takes prefabs out of Engine.objects
    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public Transform transform => GetComponent<Transform>();
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component, new()
    {
        // No Awake or OnEnable runs here, unlike Unity's AddComponent.
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    public bool CompareTag(string tag) => this.tag == tag;
    public void SendMessage(string methodName, object value)
    {
        // With no receiver nothing happens here; Unity's default SendMessage logs an error.
        foreach (var behaviour in components.OfType<MonoBehaviour>())
            behaviour.Call(methodName, value);
    }

    /// <summary>
    /// An undefined tag gives null here; Unity throws.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.activeSelf && o.tag == tag);
    public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    internal Component Copy() => (Component)MemberwiseClone();
}

public class MonoBehaviour : Component
{
    internal bool started;

    // Runs the routine to its first yield at once; the engine goes on with it each frame
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var coroutine = new Coroutine { owner = this, routine = routine };
        if (coroutine.Next())
            Engine.coroutines.Add(coroutine);
        return coroutine;
    }

    // Calls the script's own method of that name, public or private, if it has one
    internal void Call(string method, params object[] args)
    {
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }
}

public class Coroutine
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal float resumeAt;

    // Runs to the next yield; false once the routine is done
    internal bool Next()
    {
        if (!routine.MoveNext())
            return false;
        resumeAt = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f);
        return true;
    }
}

public class WaitForSeconds
{
    public float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;

    /// <summary>
    /// Angles just add up here; Unity's eulerAngles read back wrapped to 0–360.
    /// </summary>
    public void Rotate(float xAngle, float yAngle, float zAngle) => rotation.eulerAngles += new Vector3(xAngle, yAngle, zAngle);
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    public static Vector2 up => new Vector2(0f, 1f);
    public static Vector2 down => new Vector2(0f, -1f);
    public float magnitude => MathF.Sqrt(x * x + y * y);
    public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
}

// Holds the angles that Transform.Rotate turns
public struct Quaternion
{
    public Vector3 eulerAngles;
    public static Quaternion identity => new Quaternion();
}

// Forces act as impulses on a body of mass 1; bodies are not turned, so a relative force is a world one
public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public void AddForce(Vector2 force) => velocity += force;
    public void AddRelativeForce(Vector2 relativeForce) => velocity += relativeForce;
    /// <summary>
    /// Torque is ignored here; Unity's Rigidbody2D would turn the body.
    /// </summary>
    public void AddTorque(float torque) { }
}

public class Collider2D : Component { }

public class Collision2D
{
    public GameObject gameObject;
    public Vector2 relativeVelocity;
}

// Counts the triggers, for the status line
public class Animator : Component
{
    public int triggers;
    public void SetTrigger(string name) => triggers++;
}

// Counts the sounds played, for the status line
public class AudioSource : Component
{
    public int plays;
    public void Play() => plays++;
}

public static class Time
{
    public static float time;
    public static float timeScale = 1f;
    public static int frameCount;
}

public static class Random
{
    static System.Random random = new System.Random();

    public static int Range(int min, int max) => random.Next(min, max);
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

// The host sets the fingers on the screen
public static class Input
{
    public static int touchCount;
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
}

// The engine's own loop, run by the host: one call is one frame of 0.02 s of game time
public static class Engine
{
    public static List<GameObject> objects = new List<GameObject>();
    internal static List<Coroutine> coroutines = new List<Coroutine>();
    internal static Dictionary<GameObject, float> doomed = new Dictionary<GameObject, float>();

    public static void Frame()
    {
        var waiting = coroutines.ToArray();
        float step = 0.02f * Time.timeScale;
        Time.time += step;
        Time.frameCount++;
        // Start, also on objects made meanwhile
        for (int i = 0; i < objects.Count; i++)
        {
            foreach (var behaviour in Behaviours(objects[i]).Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
        }
        if (step > 0f)
        {
            Call("FixedUpdate");
            foreach (var body in objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
                body.transform.position += body.velocity * step;
        }
        Call("Update");
        foreach (var coroutine in waiting)
        {
            if (Time.time >= coroutine.resumeAt && !coroutine.Next())
                coroutines.Remove(coroutine);
        }
        foreach (var obj in doomed.Keys.Where(o => Time.time >= doomed[o]).ToArray())
        {
            doomed.Remove(obj);
            objects.Remove(obj);
            coroutines.RemoveAll(c => c.owner.gameObject == obj);
        }
        if (SceneManager.asked >= 0)
            SceneManager.Load(SceneManager.asked);
    }

    // The scene's objects go, with their coroutines and timers
    internal static void Clear()
    {
        objects.Clear();
        coroutines.Clear();
        doomed.Clear();
    }

    static void Call(string method)
    {
        foreach (var obj in objects.ToArray())
        {
            foreach (var behaviour in Behaviours(obj))
                behaviour.Call(method);
        }
    }

    static MonoBehaviour[] Behaviours(GameObject obj) => obj.activeSelf ? obj.components.OfType<MonoBehaviour>().ToArray() : new MonoBehaviour[0];
}
