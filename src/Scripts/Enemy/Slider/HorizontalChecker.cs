/*
 * Casts three short downward rays, at the centre and halfWidth to either side, and reports ground
 * under the back edge, under any ray, or under all three.
 */
using UnityEngine;

public class HorizontalChecker : MonoBehaviour
{
    public LayerMask groundMask;
    public float halfWidth = 0.5f;
    public float distance = 0.6f;

    public bool left => Hit(-1);
    public bool any => Hit(-1) || Hit(0) || Hit(1);
    public bool all => Hit(-1) && Hit(0) && Hit(1);

    private bool Hit(float side)
    {
        // The side is mirrored by the facing, so side -1 is always the edge behind the facing
        // direction.
        Vector3 origin = transform.position + new Vector3(side * halfWidth * Mathf.Sign(transform.localScale.x), 0);
        return Physics2D.Raycast(origin, new Vector2(0, -1), distance, groundMask);
    }
}
