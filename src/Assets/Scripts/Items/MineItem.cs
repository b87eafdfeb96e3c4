/*
 * A mine that can be picked up: taking it swaps its sprite, deactivates the mine and retargets its
 * detector to this item's layer mask, while putting it down only does the base release.
 */
using UnityEngine;


[RequireComponent(typeof(SpriteRenderer))]
[RequireComponent(typeof(MineBase))]
[RequireComponent(typeof(DetectorBase))]
public class MineItem : Item
{
    [SerializeField] Sprite mineAfter;
    [SerializeField] LayerMask targetMask;

    new SpriteRenderer renderer;
    MineBase mineBase;
    DetectorBase detectorBase;

    protected override void Awake()
    {
        base.Awake();
        renderer = GetComponent<SpriteRenderer>();
        mineBase = GetComponent<MineBase>();
        detectorBase = GetComponent<DetectorBase>();
    }

    public override void OnTake(Transform parent)
    {
        base.OnTake(parent);
        renderer.sprite = mineAfter;
        mineBase.Deactivate();
        // Every pickup overwrites the detector's mask with the mask serialized on this item.
        detectorBase.targetMask = targetMask;
    }

    public override void OnPut(Vector2 velocity)
    {
        base.OnPut(velocity);
    }
}
