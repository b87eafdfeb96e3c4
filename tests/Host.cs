global using System.Collections.Generic;
global using System.Linq;
global using UnityEngine;
global using Xunit;
global using static Xunit.Assert;
using System;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test begins a new run of the program.
public abstract class Run
{
    /// <summary>
    /// Every test starts with no objects and an empty save folder.
    /// </summary>
    protected Run() => Host.NewRun();
}

// Counts the enemies that died.
class Listener : MonoBehaviour
{
    public int heard;

    public static Listener Make() => Host.Make(0, null, typeof(Listener)).On().Get<Listener>();

    private void Awake() => Messenger.RegisterAll(this);

    [Messenger.Handler(Events.OnEnemyDied)]
    private void Heard() => heard++;
}

// Builds objects as a scene file holds them: inactive until their fields are set. Layers: 1 player, 2 items, 3 walls, 4 enemies.
static class Host
{
    // No objects, and a save folder of its own.
    public static void NewRun()
    {
        Engine.Reset();
        // A unique folder per run keeps saves of one test from reaching another.
        Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
    }

    public static GameObject Make(float x = 0, Transform parent = null, params Type[] components)
    {
        GameObject go = new GameObject();
        // The object is made inactive before components are added, so their Awake waits for On.
        go.SetActive(false);
        go.transform.SetParent(parent);
        // x is local, relative to the parent.
        go.transform.localPosition = new Vector3(x, 0);
        foreach (Type type in components)
            go.AddComponent(type);
        return go;
    }

    public static GameObject Body(float x, int layer, params Type[] components)
    {
        // Components are Rigidbody2D first, then BoxCollider2D, then the given ones.
        GameObject go = Make(x, null, components.Prepend(typeof(BoxCollider2D)).Prepend(typeof(Rigidbody2D)).ToArray());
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
        BoxCollider2D wall = Make(x, null, typeof(BoxCollider2D)).On().Get<BoxCollider2D>();
        // Make sets only local x, so the world position is set here.
        wall.transform.position = new Vector3(x, y);
        wall.gameObject.layer = 3;
        wall.size = new Vector2(width, height);
        return wall;
    }
}
