/*
 * Moves and shakes a camera rig: MainAxis carries the world position, and ShakeAxis carries a
 * local shake offset. Move and Shake set goal state and enable the component. Update steps each
 * active motion toward its goal and disables the component again once nothing is moving or
 * shaking, so Update does not run while idle. Start records ShakeAxis's resting local x and y,
 * which every finished shake returns to.
 */
using System;
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public Transform MainAxis;
    public Transform ShakeAxis;

    public float MoveSpeed = 10f;

    public float SnapDistance = .25f;

    private Vector3 _newPosition;
    private float _currentMoveSpeed;

    private bool _isShaking;
    private int _shakeCount;
    private float _shakeIntensity;
    private float _shakeSpeed;

    private float _baseX;
    private float _baseY;

    private Vector3 _nextShakePosition;

    public bool IsMoving { get; private set; }

	void Start ()
	{
	    // The component starts disabled, and Move or Shake enable it.
	    enabled = false;
        _baseX = ShakeAxis.localPosition.x;
	    _baseY = ShakeAxis.localPosition.y;
	}

    void Update()
    {
        if (IsMoving)
        {
            MainAxis.position = Vector3.MoveTowards(MainAxis.position, _newPosition, Time.deltaTime * _currentMoveSpeed);

            // Snaps once within SnapDistance of the goal so the last step lands exactly. The
            // distance uses only x and y.
            if (Vector2.Distance(MainAxis.position, _newPosition) < SnapDistance)
            {
                MainAxis.position = _newPosition;
                IsMoving = false;

                if (!_isShaking)
                {
                    enabled = false;
                }
            }
        }

        if (_isShaking)
        {
            ShakeAxis.localPosition = Vector3.MoveTowards(ShakeAxis.localPosition, _nextShakePosition, Time.deltaTime * _shakeSpeed);

            // A shake leg ends within a fifth of the intensity of its goal, for example 0.1 for an
            // intensity of 0.5.
            if (Vector2.Distance(ShakeAxis.localPosition, _nextShakePosition) < _shakeIntensity/5f)
            {
                _shakeCount--;

                // Counts legs down. With shakes of 3, two legs go to random points and the third
                // returns to rest, after which the exact rest position is set. With shakes of 1,
                // one random leg is followed by a snap to rest.
                if (_shakeCount <= 0)
                {
                    _isShaking = false;

                    ShakeAxis.localPosition = new Vector3(_baseX, _baseY, ShakeAxis.localPosition.z);

                    if (!IsMoving)
                    {
                        enabled = false;
                    }
                }
                else if (_shakeCount <= 1)
                {
                    _nextShakePosition = new Vector3(_baseX, _baseY, ShakeAxis.localPosition.z);
                }
                else
                {
                    DetermineNextShakePosition();
                }
            }
        }
    }

    public void Move(float x, float y, float speed = 0f)
    {
        // A zero or negative speed falls back to MoveSpeed.
        if (speed > 0f)
        {
            _currentMoveSpeed = speed;
        }
        else
        {
            _currentMoveSpeed = MoveSpeed;
        }

        // The offset is added to this component's own transform position, while Update moves
        // MainAxis. A later call replaces the goal rather than adding to it.
        _newPosition = new Vector3(transform.position.x + x, transform.position.y + y, transform.position.z);

        IsMoving = true;

        enabled = true;
    }

    /// <summary>
    /// Moves MainAxis at once, keeping its z, and does not touch IsMoving, so a Move in progress
    /// keeps heading to its goal.
    /// </summary>
    public void SetPosition(Vector2 position)
    {
        Vector3 normalPos = new Vector3(position.x, position.y, MainAxis.position.z);
        MainAxis.position = normalPos;
    }

    public void Shake(float intensity, int shakes, float speed)
    {
        // Calling this mid-shake restarts the count, intensity and speed from the new values.
        enabled = true;

        _isShaking = true;
        _shakeCount = shakes;
        _shakeIntensity = intensity;
        _shakeSpeed = speed;

        DetermineNextShakePosition();
    }

    private void DetermineNextShakePosition()
    {
        // Picks a random local offset with x and y each in [-intensity, intensity] around zero,
        // keeping the current z.
        _nextShakePosition = new Vector3(UnityEngine.Random.Range(-_shakeIntensity, _shakeIntensity), UnityEngine.Random.Range(-_shakeIntensity, _shakeIntensity), ShakeAxis.localPosition.z);
    }
}
