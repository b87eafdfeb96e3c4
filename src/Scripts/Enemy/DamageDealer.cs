/*
 * Kills a player or enemy whose collider enters this trigger on a target layer, then raises
 * OnDamageApplied; nothing is raised for other bodies.
 */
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
        PlayerHealth player = body ? body.GetComponent<PlayerHealth>() : null;
        Enemy enemy = body ? body.GetComponent<Enemy>() : null;
        // A body with both components is treated as the player, and a null body does nothing.
        if (player)
        {
            player.Die();
        }
        else if (enemy)
        {
            enemy.Die();
        }

        if (player || enemy)
        {
            OnDamageApplied();
        }
    }
}
