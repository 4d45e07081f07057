// Stand-in for the Unity engine: what the game's scripts call, and Engine, the frame a host runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine;

public class Object {
    internal float dieAt = float.MaxValue;
    internal bool gone;
    public static implicit operator bool(Object o) => o != null && !o.gone;
    /// <summary>
    /// Copies only the tag and position, with no components, unlike Unity, which clones the whole
    /// object.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
        GameObject go = new GameObject { tag = original.tag };
        go.transform.position = position;
        return go;
    }
    /// <summary>
    /// On a component this only records a time that nothing reads, unlike Unity, which removes the
    /// component.
    /// </summary>
    public static void Destroy(Object obj, float seconds = 0) => obj.dieAt = Time.time + seconds;
}

public class GameObject : Object {
    public string tag = "Untagged";
    public int layer;
    public readonly Transform transform;
    internal readonly List<Component> components = new();
    public GameObject() {
        transform = new Transform { gameObject = this };
        Engine.objects.Add(this);
    }
    public T AddComponent<T>() where T : Component, new() {
        T component = new T { gameObject = this };
        components.Add(component);
        Engine.Call(component, "Awake");
        return component;
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// Components without the method are skipped silently here, while Unity by default logs an
    /// error when no component receives the message.
    /// </summary>
    public void SendMessage(string methodName, object value) => components.ForEach(c => Engine.Call(c, methodName, value));
}

public class Component : Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component {
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
    internal bool started;
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
    public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(r => r.steps == routine);
}

public class WaitForSeconds {
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Transform : Component {
    public Vector3 localPosition;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Transform parent;
    // A child follows its parent's position and scale.
    public Vector3 position {
        get => parent ? parent.position + new Vector3(parent.localScale.x * localPosition.x, parent.localScale.y * localPosition.y, 0) : localPosition;
        // Stores the value as localPosition even under a parent, unlike Unity, which converts the
        // world position into parent space.
        set => localPosition = value;
    }
    /// <summary>
    /// Mirrors x when localScale.x is negative, unlike Unity, whose self-space Translate follows
    /// rotation and not scale.
    /// </summary>
    public void Translate(float x, float y, float z) => position += new Vector3(localScale.x < 0 ? -x : x, y, z);
}

/// <summary>
/// Nothing here moves bodies by velocity or gravity, unlike Unity's physics.
/// </summary>
public class Rigidbody2D : Component {
    public Vector2 velocity;
    public float gravityScale = 1;
}

public class Collider2D : Behaviour { }

public class BoxCollider2D : Collider2D {
    public Vector2 size = new Vector2(1, 1);
}

public class CircleCollider2D : Collider2D { }

public class Animator : Behaviour {
    readonly Dictionary<string, bool> bools = new();
    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

public struct Vector2 {
    public float x, y;
    public static readonly Vector2 zero;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
}

public struct Quaternion {
    public static readonly Quaternion identity;
}

public struct RaycastHit2D {
    public Collider2D collider;
    public static implicit operator bool(RaycastHit2D hit) => hit.collider;
}

public static class LayerMask {
    static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "title" };
    public static int NameToLayer(string name) => Array.IndexOf(names, name);
}

public static class Physics2D {
    /// <summary>
    /// Only box colliders count, and the first object in list order wins, unlike Unity, which
    /// returns the hit nearest the start for any 2D collider.
    /// </summary>
    public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) => new RaycastHit2D {
        collider = Engine.objects.Where(o => (layerMask & 1 << o.layer) != 0).Select(o => o.GetComponent<BoxCollider2D>())
            .FirstOrDefault(box => box && box.enabled && Crosses(start, end, box))
    };
    // Clips the segment to the box, one axis at a time.
    static bool Crosses(Vector2 start, Vector2 end, BoxCollider2D box) {
        Vector2 center = box.transform.position;
        float enter = 0, leave = 1;
        foreach ((float from, float to, float middle, float half) in new[] { (start.x, end.x, center.x, box.size.x / 2), (start.y, end.y, center.y, box.size.y / 2) }) {
            float a = (middle - half - from) / (to - from), b = (middle + half - from) / (to - from);
            enter = Math.Max(enter, Math.Min(a, b));
            leave = Math.Min(leave, Math.Max(a, b));
        }
        return enter <= leave;
    }
}

public static class Time {
    public static float time, deltaTime;
}

public static class Debug {
    public static void Log(object message) => Console.WriteLine(message);
}

public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

public static class Application {
    public static RuntimePlatform platform;
}

public static class PlayerPrefs {
    internal static readonly Dictionary<string, int> ints = new();
    public static int GetInt(string key) => ints.GetValueOrDefault(key);
    public static void SetInt(string key, int value) => ints[key] = value;
}

// A real HTTP GET, through HTTP_PROXY when it is set.
public class WWW {
    public readonly string error;
    /// <summary>
    /// The request blocks in the constructor, unlike Unity's WWW, which loads in the background.
    /// </summary>
    public WWW(string url) {
        try {
            new HttpClient().GetAsync(url).Result.EnsureSuccessStatusCode();
        }
        catch (Exception e) {
            error = e.GetBaseException().Message;
        }
    }
}

public class LocalUser {
    public bool authenticated;
    public void Authenticate(Action<bool> callback) => callback(authenticated = true);
}

// The platform's game service: signs in at once, keeps a score per board.
public static class Social {
    public static LocalUser localUser = new();
    public static readonly Dictionary<string, long> scores = new();
    public static void ReportScore(long score, string board, Action<bool> callback) {
        scores[board] = score;
        callback(true);
    }
    public static void ShowLeaderboardUI() => Debug.Log("Leaderboard " + string.Join(", ", scores));
}

public static class Engine {
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<(IEnumerator steps, float at)> routines = new();
    // Drops destroyed objects, calls Start once and FixedUpdate, then resumes the coroutines due
    // before them.
    public static void Step(float seconds) {
        Time.deltaTime = seconds;
        Time.time += seconds;
        objects.RemoveAll(o => o.gone = o.dieAt <= Time.time);
        List<(IEnumerator steps, float at)> due = routines.Where(r => r.at <= Time.time).ToList();
        List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
        foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started)) {
            behaviour.started = true;
            Call(behaviour, "Start");
        }
        behaviours.ForEach(b => Call(b, "FixedUpdate"));
        foreach ((IEnumerator steps, float at) routine in due) {
            if (routines.Remove(routine)) {
                Resume(routine.steps);
            }
        }
    }
    public static void Reset() {
        objects.Clear();
        routines.Clear();
        Time.time = 0;
        PlayerPrefs.ints.Clear();
        Application.platform = RuntimePlatform.LinuxPlayer;
        Social.localUser = new();
        Social.scores.Clear();
    }
    internal static void Resume(IEnumerator steps) {
        if (steps.MoveNext()) {
            routines.Add((steps, Time.time + (steps.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }
    }
    internal static void Call(object target, string methodName, params object[] args) {
        target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
    }
}
