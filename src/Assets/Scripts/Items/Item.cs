/*
 * Base for anything that can be picked up: OnTake parents it to a holder and switches off its
 * physics and collision, while OnPut detaches it and releases it with the given velocity.
 */
using Spine.Unity;
using UnityEngine;


[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Collider2D))]
public class Item : MonoBehaviour, IItem
{
    [SerializeField] Vector2 handsOffset;
    [SerializeField] ItemType itemType;
    new Collider2D collider2D;
    new Rigidbody2D rigidbody2D;

    protected virtual void Awake()
    {
        rigidbody2D = GetComponent<Rigidbody2D>();
        collider2D = GetComponent<Collider2D>();
    }

    public Vector2 offset { get { return handsOffset; } }
    public ItemType type { get { return itemType; } }

    public virtual void OnTake(Transform parent)
    {
        rigidbody2D.isKinematic = true;
        transform.SetParent(parent);
        // By default SetParent keeps the world scale, so forcing the local scale to one makes the
        // item take on the holder's scale, including a flipped x sign.
        transform.localScale = Vector3.one;
        collider2D.enabled = false;
    }

    public virtual void OnPut(Vector2 velocity)
    {
        transform.SetParent(null);
        rigidbody2D.isKinematic = false;
        collider2D.enabled = true;
        rigidbody2D.velocity = velocity;
    }



    Transform IItem.transform
    {
        get
        {
            return transform;
        }
    }
}
