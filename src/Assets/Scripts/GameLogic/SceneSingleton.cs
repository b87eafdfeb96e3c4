/*
 * Gives each subclass a static accessor that finds the scene's instance on first use and finds it
 * again once the cached one is destroyed.
 */
using UnityEngine;

public abstract class SceneSingleton<T> : MonoBehaviour where T : SceneSingleton<T>
{
    protected static T instance;

    public static T sceneInstance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<T>();
            return instance;
        }
    }
}
