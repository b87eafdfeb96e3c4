/*
 * Casts one horizontal ray in the facing direction that hits targets and obstacles alike, and
 * reports the hit only when the first thing struck is on a target layer.
 */
using UnityEngine;

public class RayDetector : DetectorBase
{
    public float distance = 5;

    protected override GameObject FixedUpdateDetection()
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, new Vector2(Mathf.Sign(transform.localScale.x), 0), distance, targetMask | obstacleMask);
        if (hit && (targetMask.value & (1 << hit.collider.gameObject.layer)) != 0)
        {
            return hit.collider.gameObject;
        }

        return null;
    }
}
