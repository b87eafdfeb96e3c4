/*
 * Declares an empty abstract MonoBehaviour base type for bullet components.
 */
using UnityEngine;

public abstract class BulletBase : MonoBehaviour
{
    
}
