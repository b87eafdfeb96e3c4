// Stand-in for UnityEngine's math types (Vector2, Vector3, Vector2Int, RectInt, Rect, Quaternion, Color, Mathf,
// Random): plain structs with the members the scripts call. A rotation only holds its angles.

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero => new Vector2(0, 0);
    public float magnitude => Mathf.Sqrt(x * x + y * y);
    public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : zero;
    public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
    public static bool operator ==(Vector2 a, Vector2 b) => (a - b).magnitude < 1e-5f;
    public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static float Angle(Vector3 a, Vector3 b)
    {
        float d = a.magnitude * b.magnitude;
        return d < 1e-10f ? 0 : (float)System.Math.Acos(Mathf.Clamp((a.x * b.x + a.y * b.y + a.z * b.z) / d, -1, 1)) * Mathf.Rad2Deg;
    }
    public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDelta)
    {
        Vector3 d = target - current;
        float m = d.magnitude;
        return m <= maxDelta || m < 1e-6f ? target : current + d / m * maxDelta;
    }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
}

public struct Vector2Int : System.IEquatable<Vector2Int>
{
    public int x, y;
    public Vector2Int(int x, int y) { this.x = x; this.y = y; }
    public static float Distance(Vector2Int a, Vector2Int b) => Vector2.Distance(a, b);
    public static Vector2Int Min(Vector2Int a, Vector2Int b) => new Vector2Int(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y));
    public static Vector2Int Max(Vector2Int a, Vector2Int b) => new Vector2Int(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y));
    public static Vector2Int operator +(Vector2Int a, Vector2Int b) => new Vector2Int(a.x + b.x, a.y + b.y);
    public static Vector2Int operator -(Vector2Int a, Vector2Int b) => new Vector2Int(a.x - b.x, a.y - b.y);
    public static bool operator ==(Vector2Int a, Vector2Int b) => a.x == b.x && a.y == b.y;
    public static bool operator !=(Vector2Int a, Vector2Int b) => !(a == b);
    public static implicit operator Vector2(Vector2Int v) => new Vector2(v.x, v.y);
    public bool Equals(Vector2Int o) => this == o;
}

public struct RectInt
{
    public int x, y, width, height;
    public RectInt(int x, int y, int width, int height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    public RectInt(Vector2Int position, Vector2Int size) : this(position.x, position.y, size.x, size.y) { }
    public int xMax => x + width;
    public int yMax => y + height;
    public Vector2Int min => new Vector2Int(x, y);
    public Vector2Int max => new Vector2Int(xMax, yMax);
    public Vector2Int size => new Vector2Int(width, height);
    public bool Overlaps(RectInt o) => o.x < xMax && o.xMax > x && o.y < yMax && o.yMax > y;
}

/// <summary>
/// Rect is empty here, unlike Unity's, which holds a position and a size. A Rect passed to
/// Graphics.DrawTexture carries nothing.
/// </summary>
public struct Rect
{
}

public struct Quaternion
{
    public Vector3 eulerAngles;
    public static Quaternion identity => new Quaternion();
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public static class Mathf
{
    public const float Deg2Rad = (float)(System.Math.PI / 180);
    public const float Rad2Deg = (float)(180 / System.Math.PI);
    public static float Sin(float f) => (float)System.Math.Sin(f);
    public static float Cos(float f) => (float)System.Math.Cos(f);
    public static float Sqrt(float f) => (float)System.Math.Sqrt(f);
    public static float Abs(float f) => System.Math.Abs(f);
    public static float Sign(float f) => f >= 0 ? 1 : -1;
    public static float Min(float a, float b) => a < b ? a : b;
    public static float Max(float a, float b) => a > b ? a : b;
    public static int Min(int a, int b) => a < b ? a : b;
    public static int Max(int a, int b) => a > b ? a : b;
    public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
    public static float Clamp01(float v) => Clamp(v, 0, 1);
    public static int FloorToInt(float f) => (int)System.Math.Floor(f);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

    // Eases current towards target over about smoothTime, stepped by Time.deltaTime; it does not pass the target.
    public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
    {
        // Unity's SmoothDamp is a damped spring capped by a maximum speed. This instead moves
        // deltaTime * 3 / smoothTime of the gap each step. Example: deltaTime 0.02 and smoothTime
        // 0.3 give 0.2, so going from 0 to 10 the first frame reaches 2, and Lerp's clamp keeps it
        // from passing the target.
        float next = Lerp(current, target, Time.deltaTime * 3 / Max(smoothTime, 0.0001f));
        currentVelocity = Time.deltaTime > 0 ? (next - current) / Time.deltaTime : 0;
        return next;
    }

    // Smooth noise in [0, 1].
    public static float PerlinNoise(float x, float y) => 0.5f + 0.25f * (Sin(x * 1.3f + Sin(y * 0.7f) * 2) + Sin(y * 1.7f + Sin(x * 0.9f) * 2));
}

public static class Random
{
    static System.Random random = new System.Random();
    public static void InitState(int seed) { random = new System.Random(seed); }
    /// <summary>
    /// NextDouble stays below 1, so value lies in [0, 1), while Unity's Random.value can also
    /// return 1. The float Range below shares this.
    /// </summary>
    public static float value => (float)random.NextDouble();
    public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
    public static float Range(float min, float max) => min + (max - min) * value;
}
