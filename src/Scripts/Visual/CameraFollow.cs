/*
 * Camera controller that eases toward a target plus offset each LateUpdate and adds a Perlin-noise
 * shake that fades over the shake time. While isLocked is set, DOTween sequences stored in
 * observer move the camera and the follow step is skipped, though targetPosition keeps tracking
 * the target. Endless shaking holds full strength until it is turned off.
 */
using DG.Tweening;
using UnityEngine;

public class CameraFollow : SceneSingleton<CameraFollow>
{
    public Transform target;

    private Vector3 targetPosition;

    public float dump;
    public Vector3 offset;

    private float shakingTime;

    private float currentTime;

    private bool isLocked;

    private Sequence observer;

    private bool endlessShaking;

    public bool ShakeOnStart;

    [Range(0.00001f, 1f)]
    public float amplitude = 0.5f;
    [Range(0.00001f, 1f)]
    public float frequency = 0.5f;

    void Awake()
    {
        instance = this;
        targetPosition = transform.position;
        if (ShakeOnStart)
        {
            SetEndlessShaking(true);
        }
    }

    public void SetEndlessShaking(bool shake)
    {
        endlessShaking = shake;
        Shake(1);
    }

    void LateUpdate()
    {
        if (target != null)
            targetPosition = target.position;

        if (isLocked)
            return;

        // The lerp factor is dump times deltaTime: with dump 5 at 60 fps, each frame closes about
        // 8% of the remaining gap.
        var cameraPos = Vector3.Lerp(transform.position, targetPosition + offset, dump * Time.deltaTime);
        // Scaling by timeScale stops the shake while the game is paused.
        transform.position = cameraPos + (Vector3) Shaking(amplitude, frequency, Time.time, shakingTime, ref currentTime) * Time.timeScale;
    }

    public void SetTarget(Transform t)
    {
        target = t;
    }

    public void Shake(float time)
    {
        shakingTime = time;
        currentTime = shakingTime;
    }

    Vector2 Shaking(float amplitude, float frequency, float time, float shakeTime, ref float currentTime)
    {
        if (currentTime <= 0)
        {
            return Vector2.zero;
        }
        if (!endlessShaking)
        {
            // In endless mode currentTime never drops, so the shake stays at full amplitude;
            // SetEndlessShaking(false) starts a one-second fade.
            currentTime -= Time.deltaTime;
        }

        float t = time / frequency;
        float x = Mathf.PerlinNoise(t / 2, t) - 0.5f;
        float y = Mathf.PerlinNoise(t, t / 2) - 0.5f;
        // Noise minus 0.5 gives about ±0.5 per axis, scaled by the fraction of time left: after
        // 0.5 s of Shake(1), half the amplitude.
        return new Vector2(x, y) * amplitude * (currentTime / shakeTime);
    }

    public void ShowPoint(Vector3 pos, float flyTime, float stayTime)
    {
        isLocked = true;
        observer = DOTween.Sequence()
            .Append(transform.DOMove(pos, flyTime).SetEase(Ease.InOutQuad))
            .AppendInterval(stayTime)
            .Append(transform.DOMove(targetPosition + offset, flyTime).SetEase(Ease.InOutQuad))
            .AppendCallback(() =>
            {
                isLocked = false;
            });
    }

    public void ComeImmediately(float flyTime)
    {
        // Kill(false) skips the sequence's unlock callback, so isLocked stays set until Complete
        // is called.
        observer.Kill(false);

        transform.DOMove(targetPosition + offset, flyTime).SetEase(Ease.InOutQuad);
    }

    public void SetTargetWithAnimation(Transform nextTarget, float flyTime)
    {
        isLocked = true;
        target = nextTarget;
        observer = DOTween.Sequence()
            .Append(transform.DOMove(target.position + offset, flyTime))
            .AppendCallback(() =>
            {
                isLocked = false;
            });
    }

    public void Complete()
    {
        observer.Kill(false);
        isLocked = false;
    }

    public void SetPosition(Vector3 pos)
    {
        transform.position = pos;
    }
}
