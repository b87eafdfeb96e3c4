/*
 * Subscribes in Awake to the DamageDealer in its children. Each time damage is applied, it calls
 * Shake(.75f) on the scene's CameraFollow and plays the attack particle system.
 */
using UnityEngine;

[RequireComponent(typeof (DetectorBase))]
public class BadHeadParticles : MonoBehaviour
{
	public ParticleSystem attackParticle;
	
	public ParticleSystem detectedParticle;
	
	private DetectorBase detector;
	
	private DamageDealer damageDealer;
	
	void Awake()
	{
		detector = GetComponent<DetectorBase>();
		detector.OnTargetDetected += OnTargetDetected;
		
		damageDealer = this.GetRequiredComponentInChildren<DamageDealer>();
		damageDealer.OnDamageApplied += OnDamageApplied;
	}
	
	void OnTargetDetected(GameObject t)
	{
	}
	
	void OnDamageApplied()
	{
        SceneSingleton<CameraFollow>.sceneInstance.Shake(.75f);
		attackParticle.Play();
	}
}
