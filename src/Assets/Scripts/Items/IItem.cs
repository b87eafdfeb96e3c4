/*
 * An item that can be taken under a parent transform and put down with a velocity.
 */
using UnityEngine;

public interface IItem
{
    Vector2 offset { get; }
    ItemType type { get; }
    Transform transform { get; }
    void OnTake(Transform parent);
    void OnPut(Vector2 velocity);
}
