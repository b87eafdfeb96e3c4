/*
 * Destroys its GameObject a serialized number of seconds after the component starts.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    [SerializeField]
    private float delay;

    void Start()
    {
        Destroy(gameObject, delay);
    }
}
