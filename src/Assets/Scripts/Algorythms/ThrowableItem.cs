/*
 * Ignores the velocity handed to OnPut and throws with throwVelocity, flipping x to match the
 * holder's facing.
 */
using UnityEngine;

public class ThrowableItem : Item {
    public Vector2 throwVelocity;

    public override void OnTake(Transform parent) {
        base.OnTake(parent);
    }

    public override void OnPut(Vector2 velocity) {
        base.OnPut(new Vector2(throwVelocity.x * Mathf.Sign(transform.lossyScale.x), throwVelocity.y));
    }
}
