global using System.Collections.Generic;
global using System.Linq;
global using UnityEngine;
global using Xunit;
global using static Xunit.Assert;
using System;
using System.IO;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds objects as a scene file holds them: inactive until the test has set their fields.
// Layers: 1 player, 2 items, 3 walls, 4 enemies.
static class Host
{
    // A new run of the program: no objects, and a save folder of its own.
    public static void NewRun()
    {
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
    }

    public static GameObject Make(string name, float x = 0, Transform parent = null, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, 0);
        foreach (Type type in components)
            go.AddComponent(type);
        return go;
    }

    // A moving body: a Rigidbody2D and a unit box.
    public static GameObject Body(float x, int layer, params Type[] components)
    {
        GameObject go = Make("Body", x, null, new[] { typeof(Rigidbody2D), typeof(BoxCollider2D) }.Concat(components).ToArray());
        go.layer = layer;
        return go;
    }

    public static GameObject On(this GameObject go)
    {
        go.SetActive(true);
        return go;
    }

    public static T Get<T>(this GameObject go) => go.GetComponent<T>();

    public static BoxCollider2D Wall(float x, float y, float width, float height)
    {
        GameObject go = Make("Wall", x, null, typeof(BoxCollider2D));
        go.transform.position = new Vector3(x, y);
        go.layer = 3;
        go.Get<BoxCollider2D>().size = new Vector2(width, height);
        return go.On().Get<BoxCollider2D>();
    }
}
