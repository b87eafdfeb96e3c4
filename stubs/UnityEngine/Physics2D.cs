// Stand-in for Unity's 2D physics: BoxCollider2D boxes (rotation ignored), Rigidbody2D whose velocity the frame
// loop applies (no gravity, no contacts), layer masks, and the Physics2D overlap and ray queries.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct LayerMask
{
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public bool isKinematic;
}

public abstract class Collider2D : Behaviour
{
    public bool isTrigger;
    public Vector2 offset;
    public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

    internal abstract Vector2 Min { get; }
    internal abstract Vector2 Max { get; }

    internal bool Overlaps(Collider2D o) => Min.x < o.Max.x && o.Min.x < Max.x && Min.y < o.Max.y && o.Min.y < Max.y;

    internal bool Contains(Vector2 p) => p.x >= Min.x && p.x <= Max.x && p.y >= Min.y && p.y <= Max.y;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1, 1);

    Vector2 Center => (Vector2)transform.position + (Vector2)Vector3.Scale(offset, transform.lossyScale);
    Vector2 Extents => new Vector2(Mathf.Abs(size.x * transform.lossyScale.x), Mathf.Abs(size.y * transform.lossyScale.y)) / 2;
    internal override Vector2 Min => Center - Extents;
    internal override Vector2 Max => Center + Extents;
}

public struct RaycastHit2D
{
    /// <summary>
    /// Only the collider is reported. Unity's hit also gives the point, normal, distance and
    /// fraction.
    /// </summary>
    public Collider2D collider;
    public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
}

public static class Physics2D
{
    public static bool queriesStartInColliders = true;
    public static bool queriesHitTriggers = true;

    internal static List<Collider2D> Colliders() =>
        Engine.Live().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();

    static IEnumerable<Collider2D> Query(int layerMask) =>
        Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && (queriesHitTriggers || !c.isTrigger));

    /// <summary>
    /// A layerMask of -1 takes every layer, while Unity's default mask leaves out the Ignore
    /// Raycast layer.
    /// </summary>
    public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) => Query(layerMask)
        .Where(c => Vector2.Distance(new Vector2(Mathf.Clamp(point.x, c.Min.x, c.Max.x), Mathf.Clamp(point.y, c.Min.y, c.Max.y)), point) <= radius).ToArray();

    public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = -1) => OverlapCircleAll(point, radius, layerMask).FirstOrDefault();

    // Walks the ray in steps of a hundredth of a unit (at most 100 units) to the first box it enters.
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = 100, int layerMask = -1)
    {
        var colliders = Query(layerMask).Where(c => queriesStartInColliders || !c.Contains(origin)).ToList();
        for (float t = 0; t <= Mathf.Min(distance, 100); t += 0.01f)
        {
            Collider2D hit = colliders.FirstOrDefault(c => c.Contains(origin + direction.normalized * t));
            if (hit != null)
                return new RaycastHit2D { collider = hit };
        }
        return default;
    }
}
