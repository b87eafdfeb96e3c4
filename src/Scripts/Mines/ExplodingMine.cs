/*
 * Activates when its detector reports a target; detonation deals damage, then destroys the mine.
 */
using UnityEngine;

public class ExplodingMine : MineBase
{
    protected override void Awake()
    {
        base.Awake();
        GetComponent<DetectorBase>().OnTargetDetected += target => Activate();
    }

    protected override void OnDetonated()
    {
        ApplyDamage();
        Destroy(gameObject);
    }
}
