/*
 * Drives a ground enemy that walks in the direction given by the sign of its x scale and turns
 * when ForwardChecker reports anything ahead. It moves at run speed while its FieldDetector holds
 * a target. Detection switches the state to Active and raises a signal at once. Losing the target
 * starts a timer, and only after inertiaTime seconds does it return to Passive and walking speed.
 * Horizontal speed is eased toward its target each physics step, while vertical velocity is left
 * to physics.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof (ForwardChecker))]
[RequireComponent(typeof (Rigidbody2D))]
[RequireComponent(typeof (FieldDetector))]
public class BadHead : Enemy
{
	private Signal signal;
	
	private DetectorBase detector;
	
	private Rigidbody2D rigidbody2D;

    private ForwardChecker forwardChecker;

    private bool isRunning;

    private float velocityXSmoothing;
    [SerializeField]
    private float moveVelocity = 1f;

    [SerializeField]
    private float runVelocity = 6f;

    [SerializeField]
    public float inertiaTime = 1f;
    private float accelerationTime = .15f;

    void Awake()
    {
        rigidbody2D = GetComponent<Rigidbody2D>();
        detector = GetComponent<FieldDetector>();

        forwardChecker = GetComponent<ForwardChecker>();
		
		signal = this.GetRequiredComponentInChildren<Signal>();
    }
	
	void Start ()
	{
		detector.OnTargetDetected += OnTargetDetected;
		detector.OnTargetMissed += OnTargetMissed;
	}

    void FixedUpdate()
    {
        if (forwardChecker.any)
        {
            FlipImmideatly();
        }

        SetHorizontalVelocity(CalculateVelocity(isRunning ? runVelocity : moveVelocity));
    }
	
	void SetHorizontalVelocity(float x)
	{
		Vector2 velocity = rigidbody2D.velocity;
		velocity.x = x;
		rigidbody2D.velocity = velocity;
	}
	
	public void OnTargetDetected(GameObject target)
	{
        SetState(EnemyState.Active);
		signal.Detection();
		isRunning = true;
        // Stops a pending inertia timer, so regaining the target within inertiaTime keeps the
        // enemy running with no Miss signal.
        StopCoroutine("RunInertia");
	}

    public void OnTargetMissed(GameObject target)
    {
        StartCoroutine("RunInertia");
    }

    IEnumerator RunInertia()
    {
        yield return new WaitForSeconds(inertiaTime);
        signal.Miss();
        SetState(EnemyState.Passive);
        isRunning = false;
    }

    float CalculateVelocity(float velocity)
    {
        // The sign of localScale.x gives the facing: for example, a scale of -1 at run speed 6
        // targets -6. SmoothDamp then eases toward it over about 0.15 s.
        float tergetVelocityX = transform.localScale.x*velocity;
        return Mathf.SmoothDamp(rigidbody2D.velocity.x, tergetVelocityX, ref velocityXSmoothing, accelerationTime);
    }
}
