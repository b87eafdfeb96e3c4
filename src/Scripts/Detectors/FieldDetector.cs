/*
 * Returns a target-layer collider inside the view circle that lies within the facing cone and has
 * no obstacle on the line to it. The facing is right or left by the sign of localScale.x.
 */
using UnityEngine;

public class FieldDetector : DetectorBase
{
    public float viewRadius = 5;
    public float viewAngle = 90;

    protected override GameObject FixedUpdateDetection()
    {
        Vector3 forward = DirFromAngle(transform.localScale.x > 0 ? 0 : 180, false);
        foreach (Collider2D col in Physics2D.OverlapCircleAll(transform.position, viewRadius, targetMask))
        {
            Vector3 dirToCol = col.transform.position - transform.position;
            float dstToCol = Vector3.Distance(transform.position, col.transform.position);
            // The angle is measured to the collider's position, with half of viewAngle on each
            // side (90 gives ±45°); the first qualifying collider in overlap order wins, not the
            // nearest.
            if (Vector3.Angle(forward, dirToCol) <= viewAngle / 2 && !Physics2D.Raycast(transform.position, dirToCol, dstToCol, obstacleMask))
            {
                return col.gameObject;
            }
        }

        return null;
    }
}
