// Stand-in for UnityEngine's object model: Object (a destroyed one equals null), GameObject, Component, Transform,
// Behaviour and MonoBehaviour, with Instantiate, Destroy, Find, coroutines and Invoke. Engine.cs sends the messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public enum HideFlags { None, HideAndDontSave = 61 }

public class Object
{
    internal bool destroyed;
    public HideFlags hideFlags;

    public virtual string name { get; set; }

    internal virtual bool IsDead => destroyed;
    /// <summary>
    /// MemberwiseClone copies every field, private ones included, and shares any list or array with
    /// the original. Unity's Instantiate copies only serialized fields and gives the copy its own
    /// serialized lists.
    /// </summary>
    internal object CloneMembers() => MemberwiseClone();

    public static implicit operator bool(Object o) => !(o is null) && !o.IsDead;
    public static bool operator ==(Object a, Object b)
    {
        bool aNull = !a, bNull = !b;
        return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);
    public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
    public static void DontDestroyOnLoad(Object obj) => Engine.KeepOnLoad(obj);

    public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
    public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    public static Object[] FindObjectsOfType(Type type) =>
        Engine.Live().Where(go => go.activeInHierarchy).SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
    public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

    public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, true);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
    {
        return Engine.Clone(original, parent, t =>
        {
            t.position = position;
            t.rotation = rotation;
        });
    }
    public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays = false) where T : Object
    {
        return Engine.Clone(original, parent, t =>
        {
            if (worldPositionStays)
                t.position = ((original as GameObject)?.transform ?? (original as Component).transform).position;
        });
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool keepOnLoad;
    public int layer;
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; private set; }

    public GameObject() : this("New Game Object") { }

    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        transform = (Transform)Activator.CreateInstance(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
        transform.gameObject = this;
        this.components.Add(transform);
        Engine.objects.Add(this);
        foreach (Type type in components.Where(t => t != typeof(RectTransform)))
            AddComponent(type);
    }

    public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        bool was = activeInHierarchy;
        activeSelf = value;
        Engine.ActivationChanged(this, was);
    }

    public Component AddComponent(Type type)
    {
        Component c = (Component)Activator.CreateInstance(type);
        c.gameObject = this;
        components.Add(c);
        Engine.Activate(c);
        return c;
    }
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        if (!includeInactive && !activeInHierarchy)
            return new T[0];
        return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
    }
    public T GetComponentInParent<T>()
    {
        T found = GetComponent<T>();
        return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T>();
    }
}

public class Component : Object
{
    internal bool awoken, started;
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
}

public class Transform : Component, IEnumerable
{
    internal readonly List<Transform> children = new List<Transform>();
    public Transform parent { get; private set; }
    public Vector3 localPosition;
    public Vector3 localScale = Vector3.one;
    public Quaternion rotation;

    public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

    public void SetParent(Transform newParent, bool worldPositionStays = true)
    {
        bool was = gameObject.activeInHierarchy;
        Vector3 world = position;
        parent?.children.Remove(this);
        parent = newParent;
        parent?.children.Add(this);
        if (worldPositionStays)
            position = world;
        Engine.ActivationChanged(gameObject, was);
    }

    // Rotation is kept but turns no points: the scripts only copy it.
    public Vector3 TransformPoint(Vector3 p)
    {
        p = Vector3.Scale(p, localScale) + localPosition;
        return parent == null ? p : parent.TransformPoint(p);
    }

    public Vector3 InverseTransformPoint(Vector3 p)
    {
        p = (parent == null ? p : parent.InverseTransformPoint(p)) - localPosition;
        return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
    }

    public Vector3 position
    {
        get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
        set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
    }

    public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

    /// <summary>
    /// This is the transform's own rotation. A parent's rotation is not combined into it, as it
    /// would be in Unity's world eulerAngles.
    /// </summary>
    public Vector3 eulerAngles => rotation.eulerAngles;
}

public class RectTransform : Transform
{
}

public class Behaviour : Component
{
    bool isEnabled = true;
    internal bool enableSent;

    public bool enabled
    {
        get { return isEnabled; }
        set
        {
            isEnabled = value;
            Engine.Activate(this);
        }
    }

    public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
}

public class Coroutine
{
    internal IEnumerator routine;
    internal string methodName;
    internal float waitUntil;
    internal int lastFrame;
}

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class MonoBehaviour : Behaviour
{
    internal List<Coroutine> coroutines = new List<Coroutine>();

    public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);

    public Coroutine StartCoroutine(string methodName)
    {
        MethodInfo method = Engine.FindMethod(GetType(), methodName);
        return StartCoroutine((IEnumerator)method.Invoke(this, null), methodName);
    }

    Coroutine StartCoroutine(IEnumerator routine, string methodName)
    {
        Coroutine coroutine = new Coroutine { routine = routine, methodName = methodName };
        coroutines.Add(coroutine);
        Engine.Advance(this, coroutine);
        return coroutine;
    }

    public void StopCoroutine(string methodName) => coroutines.RemoveAll(c => c.methodName == methodName);

    public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(c => c.target == this && c.name == methodName);
}

public class SerializeField : Attribute { }
public class HideInInspector : Attribute { }
public abstract class PropertyAttribute : Attribute { }
public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
public class ExecuteInEditMode : Attribute { }
/// <summary>
/// These attributes only mark code here. AddComponent does not add RequireComponent's types as
/// Unity does, and Header, Range and ContextMenu discard their arguments.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
