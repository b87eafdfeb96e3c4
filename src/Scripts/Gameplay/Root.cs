/*
 * Gives static access to the transform of the scene's Root, the parent for spawned effects.
 */
using UnityEngine;

public class Root : SceneSingleton<Root>
{
    public static new Transform transform
    {
        get { return sceneInstance.gameObject.transform; }
    }
}
