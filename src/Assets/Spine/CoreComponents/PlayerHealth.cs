/*
 * Player death: raises OnDie, then broadcasts OnPlayerDied through Messenger.
 */
using System;
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    public event Action OnDie = () => { };

    public void Die()
    {
        OnDie();
        Messenger.Invoke(Events.OnPlayerDied);
    }
}
