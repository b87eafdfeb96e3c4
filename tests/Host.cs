global using System.Collections.Generic;
global using System.Linq;
global using UnityEngine;
global using Xunit;
global using static Xunit.Assert;
using System;
using System.IO;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds objects as a scene file holds them: inactive until the test has set their fields and activates them.
// Layers: 1 player, 2 items, 3 walls, 4 enemies.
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
            go.AddComponent(type);
        return go;
    }

    // A moving body on a layer: a Rigidbody2D and a unit box.
    public static GameObject Body(string name, float x, int layer, params Type[] components)
    {
        GameObject go = Make(name, x, 0, null, new[] { typeof(Rigidbody2D), typeof(BoxCollider2D) }.Concat(components).ToArray());
        go.layer = layer;
        return go;
    }

    public static GameObject On(this GameObject go)
    {
        go.SetActive(true);
        return go;
    }

    public static T Get<T>(this GameObject go) => go.GetComponent<T>();

    // A solid block of wall (layer 3).
    public static BoxCollider2D Wall(float x, float y, float width, float height)
    {
        BoxCollider2D box = Make("Wall", x, y, null, typeof(BoxCollider2D)).Get<BoxCollider2D>();
        box.gameObject.layer = 3;
        box.size = new Vector2(width, height);
        box.gameObject.On();
        return box;
    }
}
