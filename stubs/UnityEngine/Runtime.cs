// Stand-in for the rest of UnityEngine: Debug, Application, Resources (text read from Assets/Resources), JsonUtility,
// and what draws or plays, which only keeps a record: Renderer, Material, Graphics, Gizmos, particles, Animation, audio.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine;

public static class Debug
{
    public static void Log(object message, Object context = null) => Console.Error.WriteLine(message);
    public static void LogError(object message, Object context = null) => Console.Error.WriteLine("Error: " + message);
}

public static class Application
{
    public static int targetFrameRate;
    static string dataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

    // The folder exists, as on a device; the host may point it elsewhere.
    public static string persistentDataPath
    {
        get { return Directory.CreateDirectory(dataPath).FullName; }
        set { dataPath = value; }
    }
}

public class TextAsset : Object
{
    public string text { get; internal set; }
}

public static class Resources
{
    public static Object Load(string path, Type systemTypeInstance)
    {
        string folder = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");
        string file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
        // Only a TextAsset loads. Any other type, or no matching file, gives null, where Unity
        // also loads prefabs, sprites and other assets.
        return systemTypeInstance == typeof(TextAsset) && file != null ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
    }

    public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
}

public static class JsonUtility
{
    /// <summary>
    /// System.Text.Json with IncludeFields handles public fields and properties and skips private
    /// fields. Unity's JsonUtility takes public fields and [SerializeField] private ones but no
    /// properties.
    /// </summary>
    static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
    public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
}

public class Shader : Object
{
}

public class Material : Object
{
    readonly Dictionary<string, float> floats = new Dictionary<string, float>();
    public Material(Shader shader) { }
    public void SetFloat(string name, float value) => floats[name] = value;
    public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
}

public class RenderTexture : Object
{
}

public class Sprite : Object
{
}

public class GUISkin : Object
{
}

public static class Graphics
{
    public static void Blit(RenderTexture source, RenderTexture dest, Material mat = null) { }
    public static void DrawTexture(Rect screenRect, RenderTexture texture) { }
}

public static class SystemInfo
{
    public static bool supportsImageEffects => true;
}

public static class Gizmos
{
    public static Color color;
    public static void DrawCube(Vector3 center, Vector3 size) { }
    public static void DrawWireCube(Vector3 center, Vector3 size) { }
}

public class Renderer : Component
{
    public Material sharedMaterial;
}

public class SpriteRenderer : Renderer
{
    public Sprite sprite;
}

public class ParticleSystem : Component
{
    public bool playOnAwake = true;
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
    void Awake() => isPlaying = playOnAwake;
}

public class AnimationClip : Object
{
    public float length;
}

public class AnimationState
{
    public float time;
    public float length;
    public bool enabled;
}

// Plays clips in scaled time; a clip stops at its end.
public class Animation : Behaviour
{
    readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

    public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : null;

    public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { length = clip.length };

    public void Play(string animation)
    {
        states[animation].time = 0;
        states[animation].enabled = true;
    }

    public bool IsPlaying(string name) => this[name]?.enabled == true;

    public void Sample() { }

    void Update()
    {
        foreach (AnimationState state in states.Values.Where(s => s.enabled))
        {
            state.time += Time.deltaTime;
            state.enabled = state.time < state.length;
        }
    }
}

public class AudioSource : Behaviour
{
    public float volume = 1;
    public bool isPlaying { get; private set; }
    public void Pause() => isPlaying = false;
    public void UnPause() => isPlaying = true;
}

public delegate void UpdatedEventHandler();

// There is no remote settings server: a value is always its default.
public static class RemoteSettings
{
    public static event UpdatedEventHandler Updated;
    public static float GetFloat(string key, float defaultValue) => defaultValue;
}
