/*
 * An enemy with a passive/active state that turns around by mirroring localScale.x and, on death,
 * broadcasts OnEnemyDied before destroying itself.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float flipDelay = 0.5f;

    private float nextFlipTime;

    public EnemyState state { get; private set; }

    public void SetState(EnemyState state)
    {
        this.state = state;
    }

    public void Flip()
    {
        // A flip is ignored within flipDelay of the last one, so a flip at 3.0 blocks flips until
        // 3.5; FlipImmideatly always flips and restarts the delay.
        if (Time.time >= nextFlipTime)
        {
            FlipImmideatly();
        }
    }

    public void FlipImmideatly()
    {
        Vector3 scale = transform.localScale;
        scale.x = -scale.x;
        transform.localScale = scale;
        nextFlipTime = Time.time + flipDelay;
    }

    public void Die()
    {
        Messenger.Invoke(Events.OnEnemyDied);
        Destroy(gameObject);
    }
}
