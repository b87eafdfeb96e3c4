/*
 * True when an obstacle lies within distance straight ahead, ahead being the side the sign of
 * localScale.x points to.
 */
using UnityEngine;

public class ForwardChecker : MonoBehaviour
{
    public LayerMask obstacleMask;
    public float distance = 0.6f;

    public bool any
    {
        get { return Physics2D.Raycast(transform.position, new Vector2(Mathf.Sign(transform.localScale.x), 0), distance, obstacleMask); }
    }
}
