/*
 * Base for 2D detectors. On each physics step a subclass's FixedUpdateDetection reports a hit
 * object or null, and this class turns that into one-shot detected and missed events while
 * tracking the current target. The query runs with this component's own queriesStartInColliders
 * and queriesHitTriggers values, and the global Physics2D flags are put back afterwards. Enemy
 * controllers subscribe to OnTargetDetected and OnTargetMissed to react to these changes.
 */
using UnityEngine;

public abstract class DetectorBase : MonoBehaviour
{
    [SerializeField]
    public LayerMask targetMask;

    [SerializeField]
    public LayerMask obstacleMask;

    [SerializeField]
    private bool queriesStartInColliders;

    [SerializeField]
    private bool queriesHitTriggers;

    /// <summary>
    /// Both events start with empty handlers, so they can be raised without a null check even when
    /// nobody has subscribed.
    /// </summary>
    public event System.Action<GameObject> OnTargetDetected = (a) => { };
    public event System.Action<GameObject> OnTargetMissed = (a) => { };
    
    public GameObject target { get; private set; }
    private bool targetDetected;

    public bool detected
    {
        get { return target != null; }
    }

    protected abstract GameObject FixedUpdateDetection();

    protected virtual void FixedUpdate()
    {
        // Physics2D query flags are global, so the previous values are saved here and restored
        // after the subclass query. Other scripts then see them unchanged.
        bool lastQueriesStartInColliders = Physics2D.queriesStartInColliders;
        bool lastQueriesHitTriggers = Physics2D.queriesHitTriggers;

        Physics2D.queriesStartInColliders = queriesStartInColliders;
        Physics2D.queriesHitTriggers = queriesHitTriggers;

        GameObject hitObject = FixedUpdateDetection();

        Physics2D.queriesStartInColliders = lastQueriesStartInColliders;
        Physics2D.queriesHitTriggers = lastQueriesHitTriggers;

        if (hitObject != null)
        {
            // Only the first hit after a miss raises OnTargetDetected. While a target is held, a
            // different hit object does not replace it.
            if (!targetDetected && target == null)
            {
                OnTargetDetected(hitObject);
                target = hitObject;
                targetDetected = true;
            }
        }
        else
        {
            if (targetDetected && target != null)
            {
                OnTargetMissed(target);
                target = null;
                targetDetected = false;
            }
        }

        // Unity objects compare equal to null once destroyed, so a target destroyed since the last
        // step is reported as missed here. The reference passed to listeners then itself compares
        // equal to null.
        if (targetDetected && target == null)
        {
            OnTargetMissed(target);
            target = null;
            targetDetected = false;
        }
    }

    /// <summary>
    /// The angle is measured counter-clockwise from +x, and local angles add the transform's z
    /// rotation. For example, 30 local on an object rotated 90 gives 120, which is the unit vector
    /// (-0.5, 0.866, 0).
    /// </summary>
    public Vector3 DirFromAngle(float angleInDegrees, bool angleIsGlobal)
    {      
        if (!angleIsGlobal)
        {
            angleInDegrees += transform.eulerAngles.z;
        }

        return new Vector3(Mathf.Cos(angleInDegrees * Mathf.Deg2Rad), Mathf.Sin(angleInDegrees * Mathf.Deg2Rad));
	}

    /// <summary>
    /// Clears the target without running a new query. The next FixedUpdate may detect the same
    /// object again and raise OnTargetDetected once more.
    /// </summary>
    public void MissImmediately(bool invokeCallback)
    {
        if (invokeCallback)
        {
            OnTargetMissed(target);
        }

        target = null;
        targetDetected = false;
    }
}
