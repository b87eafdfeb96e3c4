/*
 * Moves an enemy horizontally along the facing given by its x scale, turning and changing speed
 * from HorizontalChecker, ForwardChecker and RayDetector input. Detection sets the Active state,
 * raises a signal and switches to run speed. A miss starts a timer that returns it to Passive and
 * walking speed after inertiaTime seconds, unless a new detection stops the timer first. Velocity
 * is driven only while HorizontalChecker.any is true; otherwise the rigidbody keeps whatever x
 * velocity physics gives it.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof (Rigidbody2D))]
[RequireComponent(typeof (HorizontalChecker))]
[RequireComponent(typeof (RayDetector))]
[RequireComponent(typeof (ForwardChecker))]
public class BadSlider : Enemy
{
	private Rigidbody2D rigidbody2D;
	
	private DetectorBase detector;
	
	private Signal signal;
	
	private SpriteSwitcher bodySpriteSwitcher;

    private ForwardChecker forwardChecker;

    private HorizontalChecker horizontalChecker;

    private bool isRunning;
	
	private float velocityXSmoothing;
    public float runVelocity = 6f;
    public float moveVelocity = 3f;

	public float inertiaTime = 1f;
    private float accelerationTime = .15f;

    void Awake()
    {
        rigidbody2D = GetComponent<Rigidbody2D>();
        detector = GetComponent<DetectorBase>();
        forwardChecker = GetComponent<ForwardChecker>();
        horizontalChecker = GetComponent<HorizontalChecker>();
        bodySpriteSwitcher = this.GetRequiredComponentInChildren<SpriteSwitcher>();
        signal = this.GetRequiredComponentInChildren<Signal>();
    }
	
	void Start ()
	{
		detector.OnTargetDetected += OnTargetDetected;
		detector.OnTargetMissed += OnTargetMissed;
	}

    void FixedUpdate()
    {
        // Turns when something is ahead while walking (this part is ignored while running), or
        // when the left check is set but not every check is. For example, running with something
        // ahead and all checks set gives no turn.
        if ((forwardChecker.any && horizontalChecker.any && !isRunning) ||
            (horizontalChecker.left && !horizontalChecker.all))
        {
            Flip();
        }

	    // With no horizontal check set, x velocity is left unchanged and velocityXSmoothing keeps
	    // its last value.
	    if (horizontalChecker.any)
	    {
	        SetHorizontalVelocity(CalculateVelocity(isRunning ? runVelocity : moveVelocity));
	    }
    }
	
	public void OnTargetDetected(GameObject target)
	{
        SetState(EnemyState.Active);
		signal.Detection();
		isRunning = true;
		StopCoroutine("RunInertia");
	}
	
	public void OnTargetMissed(GameObject target)
	{
		StartCoroutine("RunInertia");
	}
	
	IEnumerator RunInertia()
	{
		yield return new WaitForSeconds(inertiaTime);
		SetState(EnemyState.Passive);
		signal.Miss();
		isRunning = false;
	}
	
	void SetHorizontalVelocity(float x)
	{
		Vector2 velocity = rigidbody2D.velocity;
		velocity.x = x;
		rigidbody2D.velocity = velocity;
	}
	
	float CalculateVelocity(float velocity)
	{
		// For example, a localScale.x of 1 while walking targets 3, which SmoothDamp reaches over
		// about 0.15 s.
		float tergetVelocityX = transform.localScale.x*velocity;
		return Mathf.SmoothDamp(rigidbody2D.velocity.x, tergetVelocityX, ref velocityXSmoothing, accelerationTime);
	}
}
