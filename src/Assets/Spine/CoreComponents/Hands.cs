/*
 * Picks up and drops a nearby item and holds it at a Spine bone. Action either takes an item
 * collider within radius or drops the held item with the body's velocity, raising OnHandsChanged
 * either way. LateUpdate keeps the item on the bone, and Reset rebinds the bone when the skeleton
 * rebuilds.
 */
using Spine;
using Spine.Unity;
using System;
using UnityEngine;

public class Hands : MonoBehaviour
{
    public SkeletonRenderer skeletonRenderer;
    public Vector2 offset;
    public float radius = 0.5f;
    public LayerMask itemMask;
    IItem item;

    [SpineBone("", "skeletonRenderer")]
    public string boneName;

    [HideInInspector] public bool valid;
    public Bone bone;

    Transform skeletonTransform;
    public event Action<bool, ItemType> OnHandsChanged = (a, b) => { };

    public bool hasItem { get; private set; }

    private void Awake()
    {
        skeletonRenderer = this.GetRequiredComponentInChildren<SkeletonRenderer>();
        skeletonTransform = skeletonRenderer.transform;
        PlayerHealth playerHealth = GetComponent<PlayerHealth>();
        playerHealth.OnDie += OnDie;
    }

    /// <summary>
    /// LateUpdate runs after all Update calls, so the item follows the bone pose from this frame.
    /// </summary>
    private void LateUpdate()
    {
        if (item != null)
        {
            DoUpdate();
        }
    }

    //Update Function. Makes it easy to control from another script.
    public void DoUpdate()
    {
        // valid starts false and is set only by Reset, so the first update just calls Reset and
        // returns.
        if (!valid)
        {
            Reset();
            return;
        }

        if (bone == null)
        {
            if (boneName == null || boneName.Length == 0)
            {
                return;
            }

            // Looked up once by name and cached until Reset clears it.
            bone = skeletonRenderer.skeleton.FindBone(boneName);
            if (bone == null)
            {
                Debug.LogError("Bone not found: " + boneName, this);
                return;
            }
        }

        // Bone coordinates are skeleton-local, so both offsets are added before TransformPoint
        // converts them to world space.
        item.transform.position = skeletonTransform.TransformPoint(new Vector2(bone.WorldX + offset.x, bone.WorldY + offset.y) + item.offset);
        item.transform.rotation = transform.rotation;
    }

    public void Action()
    {
        if (item != null)
        {
            PutItem();
        }
        else
        {
            Collider2D hit = Physics2D.OverlapCircle(transform.position, radius, itemMask);
            if (hit)
            {
                TakeItem(hit);
            }
        }
    }

    private void TakeItem(Collider2D hit)
    {
        // The collider may lack an IItem; item then stays null and nothing else changes.
        item = hit.GetComponent<IItem>();
        if (item == null)
        {
            return;
        }
        item.OnTake(skeletonTransform);
        hasItem = true;
        OnHandsChanged(true, item.type);
    }

    private void PutItem()
    {
        if (item == null)
        {
            return;
        }
        // Dropped with the carrier's Rigidbody2D velocity. item is cleared only after the event,
        // so handlers still get its type.
        item.OnPut(GetComponent<Rigidbody2D>().velocity);
        hasItem = false;
        OnHandsChanged(false, item.type);
        item = null;
    }

    public void OnDie()
    {
        PutItem();
    }

    public void HandleResetRenderer(SkeletonRenderer skeletonRenderer)
    {
        Reset();
    }

    public void Reset()
    {
        bone = null;
        valid = skeletonRenderer != null && skeletonRenderer.valid;
        if (!valid)
        {
            return;
        }

        skeletonTransform = skeletonRenderer.transform;
        // Removing before adding keeps exactly one OnRebuild subscription across repeated Resets.
        skeletonRenderer.OnRebuild -= HandleResetRenderer;
        skeletonRenderer.OnRebuild += HandleResetRenderer;
    }
}
