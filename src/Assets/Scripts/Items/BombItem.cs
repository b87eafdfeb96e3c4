/*
 * A bomb that can be thrown: when put down it flies with its own throwVelocity and signals
 * detection, and two timers then run side by side, one turning the detector on after
 * activationDelay and the other forcing detonation after detonationDelay, whichever fires first.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ExplodingMine))]
[RequireComponent(typeof(MineBase))]
public class BombItem : Item
{
    public float activationDelay;
    public float detonationDelay;
    public Vector2 throwVelocity;

    MineBase mineBase;
    DetectorBase detectorBase;
    Signal signal;

    protected override void Awake()
    {
        base.Awake();
        signal = this.GetRequiredComponentInChildren<Signal>();
        mineBase = GetComponent<MineBase>();
        detectorBase = GetComponent<DetectorBase>();
    }

    public override void OnTake(Transform parent)
    {
        base.OnTake(parent);
    }

    public override void OnPut(Vector2 velocity)
    {
        // The caller's velocity is ignored; x is multiplied by the sign of the world scale, so a
        // holder facing left throws the bomb leftward with the same speed.
        base.OnPut(new Vector2(throwVelocity.x * Mathf.Sign(transform.lossyScale.x), throwVelocity.y));

        signal.Detection();
        StartCoroutine("EnableDetector");
        StartCoroutine("Detonate");
    }

    IEnumerator EnableDetector()
    {
        yield return new WaitForSeconds(activationDelay);
        detectorBase.enabled = true;
    }

    IEnumerator Detonate()
    {
        yield return new WaitForSeconds(detonationDelay);
        mineBase.ActivateImmidiatly();
    }
}
