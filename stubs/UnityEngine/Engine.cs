// Stand-in for the Unity player loop. The host (the example, a test) builds a scene's objects and calls
// Engine.Step to run one frame: Start, FixedUpdate, velocity moves, OnTriggerEnter2D, Update, coroutines and
// Invokes, LateUpdate, OnRenderImage, then the destroyed objects go. Time lives here too.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<(MonoBehaviour target, string name, float time)> invokes = new List<(MonoBehaviour, string, float)>();
    static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
    static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    internal static string activeScene = "";

    // What a scene file holds: the host writes a serialized field, private ones included.
    public static T Set<T>(this T target, string field, object value) where T : Object
    {
        Fields(target.GetType()).First(f => f.Name == field).SetValue(target, value);
        return target;
    }

    static IEnumerable<FieldInfo> Fields(Type type) =>
        type == typeof(Object) ? new FieldInfo[0] : Fields(type.BaseType).Concat(type.GetFields(Members));

    public static void RegisterScene(string name, Action build) => scenes[name] = build;

    public static void Run(float seconds, float deltaTime = 0.02f)
    {
        for (float t = 0; t < seconds - 1e-4f; t += deltaTime)
            Step(deltaTime);
    }

    public static void Step(float deltaTime = 0.02f)
    {
        Time.unscaledDeltaTime = deltaTime;
        Time.deltaTime = deltaTime * Time.timeScale;
        Time.time += Time.deltaTime;
        Time.frameCount++;
        foreach (Behaviour b in Running().Where(b => !b.started))
        {
            b.started = true;
            Send(b, "Start");
        }
        // FixedUpdate runs once per step and uses the frame's scaled delta. Unity runs it zero or
        // more times a frame on its own fixed timestep, Time.fixedDeltaTime.
        Broadcast("FixedUpdate");
        foreach (Rigidbody2D body in Live().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Rigidbody2D>()).Where(b => !b.isKinematic))
            body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
        Triggers();
        Broadcast("Update");
        foreach (MonoBehaviour b in Live().SelectMany(go => go.GetComponents<MonoBehaviour>()))
        {
            foreach (Coroutine c in b.coroutines.ToList())
            {
                if (!b.IsDead && b.coroutines.Contains(c) && Time.time >= c.waitUntil && c.lastFrame != Time.frameCount)
                    Advance(b, c);
            }
        }
        foreach (var call in invokes.Where(c => c.time <= Time.time).OrderBy(c => c.time).ToList())
        {
            invokes.Remove(call);
            if (!call.target.IsDead)
                Send(call.target, call.name);
        }
        Broadcast("LateUpdate");
        // Every started behaviour gets OnRenderImage, with two fresh empty textures. Unity sends
        // it only to scripts on a camera that renders.
        Broadcast("OnRenderImage", new RenderTexture(), new RenderTexture());
        foreach (var d in destroys.Where(d => d.time <= Time.time).ToList())
        {
            destroys.Remove(d);
            DestroyNow(d.obj);
        }
    }

    // Destroys every object and sets time back, as a new run of the program would have it.
    public static void Reset()
    {
        objects.ToList().ForEach(DestroyNow);
        invokes.Clear();
        destroys.Clear();
        activeScene = "";
        Time.time = 0;
        Time.timeScale = 1;
    }

    internal static List<GameObject> Live() => objects.Where(go => !go.destroyed).ToList();

    static IEnumerable<Behaviour> Running() =>
        Live().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Behaviour>()).Where(b => b.isActiveAndEnabled && !b.IsDead);

    static void Broadcast(string message, params object[] args)
    {
        foreach (Behaviour b in Running().Where(b => b.started).ToList())
        {
            if (b.isActiveAndEnabled && !b.IsDead)
                Send(b, message, args);
        }
    }

    internal static MethodInfo FindMethod(Type type, string name) =>
        type == null ? null : type.GetMethod(name, Members) ?? FindMethod(type.BaseType, name);

    static void Send(Component c, string message, params object[] args)
    {
        MethodInfo method = FindMethod(c.GetType(), message);
        method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
    }

    internal static void Advance(MonoBehaviour owner, Coroutine c)
    {
        c.lastFrame = Time.frameCount;
        if (!c.routine.MoveNext())
            owner.coroutines.Remove(c);
        // Only WaitForSeconds waits by time. Any other yielded value, a nested coroutine included,
        // resumes on the next frame, whereas Unity waits for a yielded coroutine to finish.
        c.waitUntil = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
    }

    // Awake, then OnEnable or OnDisable, as a component's object and its own enabled flag say.
    internal static void Activate(Component c)
    {
        bool active = !c.IsDead && c.gameObject.activeInHierarchy;
        if (active && !c.awoken)
        {
            c.awoken = true;
            Send(c, "Awake");
        }
        if (c is Behaviour b && (active && !c.IsDead && b.isActiveAndEnabled) != b.enableSent)
        {
            b.enableSent = !b.enableSent;
            // Any switch to disabled stops the coroutines, including setting enabled to false.
            // Unity stops them only when the object is deactivated or the component is destroyed.
            if (!b.enableSent)
                (b as MonoBehaviour)?.coroutines.Clear();
            Send(b, b.enableSent ? "OnEnable" : "OnDisable");
        }
    }

    internal static void ActivationChanged(GameObject go, bool was)
    {
        if (was == go.activeInHierarchy)
            return;
        go.components.ToList().ForEach(Activate);
        foreach (Transform child in go.transform.children.ToList())
            ActivationChanged(child.gameObject, was && child.gameObject.activeSelf);
    }

    // A copy of original's object and its children; the copies' fields still point where the original's did.
    internal static T Clone<T>(T original, Transform parent, Action<Transform> place) where T : Object
    {
        GameObject source = original as GameObject ?? (original as Component).gameObject;
        var map = new Dictionary<Object, Object>();
        GameObject copy = Copy(source, map);
        copy.transform.SetParent(parent, false);
        place(copy.transform);
        copy.SetActive(source.activeSelf);
        return (T)map[original];
    }

    static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
    {
        GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
        copy.SetActive(false);
        copy.layer = source.layer;
        copy.transform.localPosition = source.transform.localPosition;
        copy.transform.rotation = source.transform.rotation;
        copy.transform.localScale = source.transform.localScale;
        map[source] = copy;
        map[source.transform] = copy.transform;
        foreach (Component c in source.components.Skip(1))
        {
            Component clone = (Component)c.CloneMembers();
            clone.gameObject = copy;
            clone.awoken = clone.started = false;
            if (clone is Behaviour b)
                b.enableSent = false;
            if (clone is MonoBehaviour m)
                m.coroutines = new List<Coroutine>();
            copy.components.Add(clone);
            map[c] = clone;
        }
        foreach (Transform child in source.transform.children)
            Copy(child.gameObject, map).transform.SetParent(copy.transform, false);
        return copy;
    }

    internal static void Destroy(Object obj, float t) => destroys.Add((obj, Time.time + t));

    internal static void DestroyNow(Object obj)
    {
        if (obj is null || obj.destroyed)
            return;
        if (obj is GameObject go)
        {
            go.transform.children.ToList().ForEach(child => DestroyNow(child.gameObject));
            go.SetActive(false);
            go.destroyed = true;
            go.transform.parent?.children.Remove(go.transform);
            objects.Remove(go);
            go.components.ToList().ForEach(DestroyNow);
        }
        else if (obj is Component c)
        {
            c.destroyed = true;
            Activate(c);
            if (c.awoken)
                Send(c, "OnDestroy");
            c.gameObject.components.Remove(c);
        }
        obj.destroyed = true;
    }

    internal static void KeepOnLoad(Object obj)
    {
        Transform t = (obj as GameObject)?.transform ?? (obj as Component).transform;
        while (t.parent != null)
            t = t.parent;
        // The mark goes on the root of obj, so a child keeps its whole hierarchy. Unity's
        // DontDestroyOnLoad only works on root objects and warns for others.
        t.gameObject.keepOnLoad = true;
    }

    internal static void LoadScene(string name)
    {
        // The old roots go and the new scene is built at once, whereas Unity's LoadScene completes
        // in the next frame.
        objects.Where(go => go.transform.parent == null && !go.keepOnLoad).ToList().ForEach(DestroyNow);
        activeScene = name;
        if (scenes.TryGetValue(name, out Action build))
            build();
    }

    // OnTriggerEnter2D to both sides when two boxes start to overlap, one a trigger and at least one on a body.
    static void Triggers()
    {
        List<Collider2D> colliders = Physics2D.Colliders();
        var now = new HashSet<(Collider2D, Collider2D)>();
        foreach (Collider2D a in colliders)
        {
            foreach (Collider2D b in colliders.SkipWhile(c => c != a).Skip(1))
            {
                if ((a.isTrigger || b.isTrigger) && a.attachedRigidbody != b.attachedRigidbody && a.Overlaps(b))
                    now.Add((a, b));
            }
        }
        // Only the start of an overlap is reported. Unity also sends OnTriggerStay2D and
        // OnTriggerExit2D.
        foreach (var (a, b) in now.Except(touching))
        {
            Enter(a, b);
            Enter(b, a);
        }
        touching = now;
    }

    static void Enter(Collider2D self, Collider2D other)
    {
        foreach (MonoBehaviour m in self.GetComponents<MonoBehaviour>())
        {
            if (!self.IsDead && !other.IsDead)
                Send(m, "OnTriggerEnter2D", other);
        }
    }
}

public static class Time
{
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
    public static float unscaledDeltaTime { get; internal set; }
    public static int frameCount { get; internal set; }
    public static float timeScale = 1;
}
