using System;
using UnityEngine;

public class DamageDealer : MonoBehaviour
{
    public LayerMask targetMask;

    public event Action OnDamageApplied = () => { };

    void OnTriggerEnter2D(Collider2D other)
    {
        if ((targetMask.value & (1 << other.gameObject.layer)) != 0)
        {
            ApplyDamage(other.attachedRigidbody);
        }
    }

    public void ApplyDamage(Rigidbody2D body)
    {
        if (body == null)
        {
            return;
        }

        PlayerHealth player = body.GetComponent<PlayerHealth>();
        Enemy enemy = body.GetComponent<Enemy>();
        if (player != null)
        {
            player.Die();
        }
        else if (enemy != null)
        {
            enemy.Die();
        }
        else
        {
            return;
        }

        OnDamageApplied();
    }
}
