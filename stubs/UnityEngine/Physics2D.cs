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
    public Collider2D collider;
    public Vector2 point;
    public float distance;
    public Transform transform => collider?.transform;
    public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
}

public static class Physics2D
{
    public static bool queriesStartInColliders = true;
    public static bool queriesHitTriggers = true;

    internal static IEnumerable<Collider2D> Colliders() =>
        Engine.Live().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();

    static IEnumerable<Collider2D> Query(int layerMask) =>
        Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && (queriesHitTriggers || !c.isTrigger));

    public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1)
    {
        return Query(layerMask).Where(c =>
        {
            Vector2 nearest = new Vector2(Mathf.Clamp(point.x, c.Min.x, c.Max.x), Mathf.Clamp(point.y, c.Min.y, c.Max.y));
            return Vector2.Distance(nearest, point) <= radius;
        }).ToArray();
    }

    public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = -1) =>
        OverlapCircleAll(point, radius, layerMask).FirstOrDefault();

    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
    {
        direction = direction.normalized;
        RaycastHit2D best = new RaycastHit2D { distance = float.PositiveInfinity };
        foreach (Collider2D c in Query(layerMask))
        {
            if (c.Contains(origin))
            {
                if (queriesStartInColliders)
                    return new RaycastHit2D { collider = c, point = origin };
                continue;
            }
            float enter = 0, exit = distance;
            for (int axis = 0; axis < 2; axis++)
            {
                float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? direction.x : direction.y;
                float min = axis == 0 ? c.Min.x : c.Min.y, max = axis == 0 ? c.Max.x : c.Max.y;
                if (Mathf.Abs(d) < 1e-8f)
                {
                    if (o < min || o > max)
                        exit = -1;
                    continue;
                }
                float t1 = (min - o) / d, t2 = (max - o) / d;
                enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            }
            if (enter <= exit && enter < best.distance)
                best = new RaycastHit2D { collider = c, point = origin + direction * enter, distance = enter };
        }
        return best;
    }
}
