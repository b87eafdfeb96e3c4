/*
 * Lazily resolves one shared component of type T. The first Instance read looks for an existing
 * object in the scene. Failing that, it instantiates a Resources prefab named after the type, or
 * else a bare GameObject with T added, and caches the result.
 */
using UnityEngine;

public abstract class ISSingleton<T> : MonoBehaviour where T : ISSingleton<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));

                // With duplicates present, an error is logged and one of the found objects is
                // returned without Init.
                if (FindObjectsOfType(typeof(T)).Length > 1)
                {
                    Debug.LogError("[Singleton] Something went really wrong " +
                        " - there should never be more than 1 singleton!" +
                        " Reopening the scene might fix it.");
                    return _instance;
                }

                if (_instance == null)
                {
                    GameObject go = null;
                    // The prefab path is the type's full name from ToString, namespace included,
                    // so a class GameManager outside any namespace loads "GameManager".
                    var obj = Resources.Load(typeof(T).ToString(), typeof(GameObject));
                    if (obj != null)
                    {
                        go = Instantiate((GameObject)obj);
                        _instance = go.GetComponent<T>();
                    }
                    else
                    {
                        go = new GameObject();
                        _instance = (T)go.AddComponent(typeof(T));
                    }

                    DontDestroyOnLoad(go);
                    go.name = "[IS: " + typeof(T) + "]";

                    // Init runs only for instances created here, never for one found already in
                    // the scene.
                    _instance.Init();
                }
                else
                {
                    Debug.Log("[Singleton] Using instance already created: " +
                        _instance.gameObject.name);
                }
            }

            return _instance;
        }
    }

    protected ISSingleton() { }

    protected virtual void Init()
    {

    }
}
