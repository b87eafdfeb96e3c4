using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds objects as a scene file holds them: inactive until the test has set their fields and activates them.
static class Host
{
    // A new run of the program: no objects, and a save folder of its own.
    public static void NewRun()
    {
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
    }

    public static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y);
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    // A solid block of ground on a layer.
    public static BoxCollider2D Wall(float x, float y, float width, float height, int layer)
    {
        GameObject go = Make("Wall", x, y);
        go.layer = layer;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        go.SetActive(true);
        return box;
    }
}
