// Stand-in for the Unity engine (namespace UnityEngine; the UI and event system are in
// UnityEngine.UI.cs): not Unity, only the types and members that src/ and the start use,
// with Host, the host's part: Frame runs one frame, Find finds an object, Quit ends the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        GameObject copy = original.Copy();
        copy.transform.SetParent(parent);
        // Awake runs on every copied component even when the copy is inactive, while Unity waits
        // until the object first becomes active.
        copy.Awake();
        return copy;
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
    {
        GameObject copy = Instantiate(original, parent);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }

    /// <summary>
    /// Only GameObjects can be passed here, and with no delay the object goes at once; Unity also
    /// destroys components and defers destruction until after the current frame's updates.
    /// </summary>
    public static void Destroy(Object obj, float t = 0)
    {
        if (t > 0)
        {
            Host.destroys.Add(((GameObject)obj, Time.time + t));
        }
        else
        {
            ((GameObject)obj).DestroyNow();
        }
    }

    internal Object Clone() => (Object)MemberwiseClone();
}

public class GameObject : Object
{
    internal List<Component> components = new List<Component>();
    internal bool destroyed;

    public Transform transform { get; private set; }
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject(string name)
    {
        this.name = name;
        transform = new RectTransform { gameObject = this };
        Host.objects.Add(this);
    }

    /// <summary>
    /// Only flips the flag, while Unity also runs OnEnable or OnDisable, and Awake on the first
    /// activation.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T GetComponent<T>() => transform is T t ? t : components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        Host.Call(component, "Awake");
        return component;
    }

    // A copy of this object, its components (with their fields) and its children.
    internal GameObject Copy()
    {
        GameObject copy = new GameObject(name) { activeSelf = activeSelf };
        RectTransform rt = (RectTransform)copy.transform;
        rt.localPosition = transform.localPosition;
        rt.rotation = transform.rotation;
        rt.rect = ((RectTransform)transform).rect;
        foreach (Component c in components)
        {
            // MemberwiseClone copies fields shallowly, so lists and arrays stay shared with the
            // original, unlike Unity's Instantiate, which duplicates serialized fields.
            Component k = (Component)c.Clone();
            k.gameObject = copy;
            if (k is MonoBehaviour b)
            {
                b.started = false;
            }
            copy.components.Add(k);
        }
        transform.children.ForEach(c => c.gameObject.Copy().transform.SetParent(rt));
        return copy;
    }

    internal void Awake()
    {
        components.ForEach(c => Host.Call(c, "Awake"));
        transform.children.ForEach(c => c.gameObject.Awake());
    }

    internal void DestroyNow()
    {
        transform.SetParent(null);
        Kill();
    }

    void Kill()
    {
        if (!destroyed)
        {
            destroyed = true;
            Host.objects.Remove(this);
            components.ForEach(c => Host.Call(c, "OnDestroy"));
            transform.children.ToList().ForEach(c => c.gameObject.Kill());
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    /// <summary>
    /// Searches inactive children too, while Unity's version skips inactive objects by default.
    /// </summary>
    public T GetComponentInChildren<T>()
    {
        T found = GetComponent<T>();
        foreach (Transform child in transform.children.Where(c => found == null))
        {
            found = child.GetComponentInChildren<T>();
        }
        return found;
    }
}

public class MonoBehaviour : Component
{
    internal bool started;

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Coroutine c = new Coroutine { routine = routine, owner = this };
        Host.coroutines.Add(c);
        if (!c.Step())
        {
            Host.coroutines.Remove(c);
        }
        return c;
    }

    public Coroutine StartCoroutine(string methodName)
    {
        MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return StartCoroutine((IEnumerator)m.Invoke(this, null));
    }

    public void StopCoroutine(Coroutine routine) => Host.coroutines.Remove(routine);
}

public class Coroutine
{
    internal IEnumerator routine;
    internal MonoBehaviour owner;
    float resumeAt;

    // Runs the routine on to its next yield once its wait is over; false when it has ended.
    internal bool Step()
    {
        if (Time.time < resumeAt)
        {
            return true;
        }
        if (!routine.MoveNext())
        {
            return false;
        }
        // Any yield other than WaitForSeconds, WaitForEndOfFrame included, resumes on the next
        // Frame, while Unity resumes WaitForEndOfFrame later in the same frame.
        resumeAt = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        return true;
    }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class WaitForEndOfFrame
{
}

public class Transform : Component
{
    internal List<Transform> children = new List<Transform>();

    public Transform parent { get; private set; }
    public Vector3 localPosition;
    public Quaternion rotation;
    public int childCount => children.Count;

    public Vector3 position
    {
        // Only adds the parents' positions, leaving out the parent rotation and scale that Unity
        // applies.
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    /// <summary>
    /// Keeps localPosition, so the world position moves with the new parent, while Unity's
    /// SetParent keeps the world position by default.
    /// </summary>
    public void SetParent(Transform newParent)
    {
        parent?.children.Remove(this);
        parent = newParent;
        newParent?.children.Add(this);
    }

    public Transform GetChild(int index) => children[index];

    public Transform Find(string path)
    {
        Transform found = this;
        foreach (string childName in path.Split('/'))
        {
            found = found?.children.Find(c => c.gameObject.name == childName);
        }
        return found;
    }

    public void Rotate(Vector3 axis, float angle) => rotation.eulerAngles += axis * angle;
}

public class RectTransform : Transform
{
    public Rect rect;
}

public struct Rect
{
    public float width, height;
}

public struct Vector2
{
    public float x, y;

    public static Vector2 zero => new Vector2();

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    /// <summary>
    /// Compares exactly, while Unity's == treats nearly equal vectors as equal.
    /// </summary>
    public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
    public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public override bool Equals(object obj) => obj is Vector2 v && v == this;
    public override int GetHashCode() => (x, y).GetHashCode();

    public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

    // The angle between the two, in degrees from 0 to 180.
    public static float Angle(Vector2 from, Vector2 to)
    {
        float lengths = Distance(from, zero) * Distance(to, zero);
        return lengths == 0 ? 0 : MathF.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / lengths, -1, 1)) * 180 / MathF.PI;
    }
}

public struct Vector3
{
    public float x, y, z;

    public static Vector3 zero => new Vector3();
    public static Vector3 back => new Vector3(0, 0, -1);

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
}

// Holds plain Euler angles.
public struct Quaternion
{
    public Vector3 eulerAngles;

    public static Quaternion identity => new Quaternion();
}

public static class Time
{
    public static float time, deltaTime;
}

public enum DeviceOrientation
{
    Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown
}

// Set by the host; mouseDown holds for one frame.
public static class Input
{
    public static int touchCount;
    public static Vector3 mousePosition;
    public static bool mouseDown;
    public static DeviceOrientation deviceOrientation;
    public static Vector3 acceleration;

    public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
}

public static class Screen
{
    public static int width, height;
}

public class Camera : Component
{
    /// <summary>
    /// Divides by Screen.width and Screen.height, which stay 0 unless set, and ignores the camera's
    /// viewport rect that Unity takes into account.
    /// </summary>
    public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
}

public class Canvas : Component
{
}

public class Sprite : Object
{
}

public class Animator : Component
{
    public Dictionary<string, bool> bools = new Dictionary<string, bool>();

    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

// For a screen-space overlay canvas (camera null).
public static class RectTransformUtility
{
    public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
    {
        worldPoint = screenPoint;
        return true;
    }

    public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
    {
        // Subtracts only the rect's position, with no rotation or scale, and always returns true,
        // while Unity applies the rect's full transform.
        localPoint = screenPoint - (Vector2)rect.position;
        return true;
    }
}

// Kept in memory.
public static class PlayerPrefs
{
    static Dictionary<string, object> prefs = new Dictionary<string, object>();

    public static bool HasKey(string key) => prefs.ContainsKey(key);
    public static void DeleteKey(string key) => prefs.Remove(key);
    public static void DeleteAll() => prefs.Clear();
    public static void SetString(string key, string value) => prefs[key] = value;
    public static void SetInt(string key, int value) => prefs[key] = value;
    public static void SetFloat(string key, float value) => prefs[key] = value;
    public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";
    public static int GetInt(string key) => prefs.GetValueOrDefault(key) is int i ? i : 0;
    public static float GetFloat(string key) => prefs.GetValueOrDefault(key) is float f ? f : 0;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
}

public class HideInInspectorAttribute : Attribute
{
}

public class RangeAttribute : Attribute
{
    public RangeAttribute(float min, float max)
    {
    }
}

public static class Host
{
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<Coroutine> coroutines = new List<Coroutine>();
    internal static List<(GameObject go, float at)> destroys = new List<(GameObject, float)>();

    // The last made object of that name, inactive ones too.
    public static GameObject Find(string name) => objects.FindLast(g => g.name == name);

    // Start, once, on the components of active objects that have not had it.
    public static void RunStarts()
    {
        foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
        {
            b.started = true;
            Call(b, "Start");
        }
    }

    /// <summary>
    /// Runs Start, Update, coroutines and due destroys, with no FixedUpdate or LateUpdate as Unity
    /// has.
    /// </summary>
    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        Coroutine[] routines = coroutines.ToArray();
        RunStarts();
        foreach (MonoBehaviour b in Behaviours().Where(b => b.started && !b.gameObject.destroyed))
        {
            Call(b, "Update");
        }
        foreach (Coroutine c in routines.Where(coroutines.Contains))
        {
            if (c.owner.gameObject.destroyed || !c.Step())
            {
                coroutines.Remove(c);
            }
        }
        foreach (var d in destroys.Where(d => d.at <= Time.time).ToArray())
        {
            destroys.Remove(d);
            d.go.DestroyNow();
        }
        Input.mouseDown = false;
    }

    public static void Quit()
    {
        objects.Where(g => g.transform.parent == null).ToList().ForEach(g => g.DestroyNow());
        coroutines.Clear();
        destroys.Clear();
    }

    static MonoBehaviour[] Behaviours() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();

    // Calls a script's own method (Awake, Start, Update, OnDestroy) by name; an error is logged, as Unity does.
    internal static void Call(object target, string method)
    {
        try
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(target, null);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogError(e.InnerException);
        }
    }
}
