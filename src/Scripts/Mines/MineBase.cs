/*
 * Base for mines that explode once. Activate schedules ActivateImmidiatly after explodeDelay
 * seconds, Deactivate cancels that pending call, and the subclass's OnDetonated runs at most one
 * time. The ApplyDamage overloads let subclasses damage every collider on explosionMask within
 * explodeRadius that has no obstacleMask collider on the line to it. Damage goes through the
 * required DamageDealer to that collider's attached rigidbody.
 */
using UnityEngine;

[RequireComponent(typeof (DamageDealer))]
public abstract class MineBase : Enemy
{
	[SerializeField]
	public LayerMask explosionMask;
	
	[SerializeField]
	public LayerMask obstacleMask;
	
	[SerializeField]
	protected float explodeRadius = 3;
	
	[SerializeField]
	protected float explodeDelay = 1;

    private DamageDealer damageDealer;

    protected abstract void OnDetonated();

    /// <summary>
    /// Subclasses that override Awake must call this base method, or damageDealer stays null and
    /// ApplyDamage throws.
    /// </summary>
    protected virtual void Awake()
    {
        damageDealer = GetComponent<DamageDealer>();
    }

    public bool isDetonated { get; private set; }

    public void ActivateImmidiatly()
    {
        if (!isDetonated)
        {
            OnDetonated();
        }

        // Set after OnDetonated runs, so a repeat call, direct or from a second Invoke, does
        // nothing more.
        isDetonated = true;
    }

    public void Activate()
    {
        // Each call queues its own delayed call. Deactivate cancels all queued calls, but not a
        // detonation that has already happened.
        Invoke("ActivateImmidiatly", explodeDelay);
    }

    public virtual void Deactivate()
    {
        CancelInvoke("ActivateImmidiatly");
    }

    protected void ApplyDamage()
    {
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, explodeRadius, explosionMask);
        foreach (Collider2D col in colliders)
        {
            Vector3 dirToCol = col.transform.position - transform.position;
            float dstToCol = Vector3.Distance(transform.position, col.transform.position);
            // Line-of-sight check: a ray runs from the centre toward the collider's transform, and
            // any obstacle before that distance blocks damage. The distance is measured to the
            // transform position, not to the collider's nearest edge.
            if (!Physics2D.Raycast(transform.position, dirToCol, dstToCol, obstacleMask))
            {
                damageDealer.ApplyDamage(col.attachedRigidbody);
            }
        }
    }

    /// <summary>
    /// Same as the overload above, but centred on pos instead of this transform.
    /// </summary>
    protected void ApplyDamage(Vector3 pos)
    {
        Collider2D[] colliders = Physics2D.OverlapCircleAll(pos, explodeRadius, explosionMask);
        foreach (Collider2D col in colliders)
        {
            Vector3 dirToCol = col.transform.position - pos;
            float dstToCol = Vector3.Distance(pos, col.transform.position);
            if (!Physics2D.Raycast(pos, dirToCol, dstToCol, obstacleMask))
            {
                damageDealer.ApplyDamage(col.attachedRigidbody);
            }
        }
    }
}
