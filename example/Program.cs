// The host's part: builds the Home and Generator scenes as their scene files hold them, loads the one named on the
// command line, runs frames, and prints what the screen shows: each toast, and the generated map as text.
using System;
using System.Linq;
using CreativeSpore.SuperTilemapEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each Build method creates its objects inactive, fills in their fields, then activates them, so
/// components wake with references already set. Main registers these builders with Engine and
/// leaves the command-line numbers in Mail for the Generator scene. It then drives sixty steps,
/// after which PrintMap reads the Map's tile layers and live coins back as one character per cell.
/// </summary>
public static class Program
{
    /// <summary>
    /// Brush ids given to tiles and to the generator; PrintMap ignores them and only tells empty
    /// cells from set ones.
    /// </summary>
    const int Ground = 1, Background = 2, Wires = 3, Lamp = 4;

    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        // The object starts inactive so the component's Awake waits until the caller activates it,
        // after its fields are filled in.
        go.SetActive(false);
        go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    static void BuildToast()
    {
        Text text = Add<Text>("Toast");
        text.gameObject.AddComponent<Toast>().Set("text", text).gameObject.SetActive(true);
    }

    public static void BuildHome()
    {
        HomeManager home = Add<HomeManager>("HomeManager");
        home.spawnPoint = new GameObject("SpawnPoint").transform;
        home.spawnPoint.position = new Vector3(3, 1);
        Add<CameraFollow>("Camera").gameObject.SetActive(true);
        BuildToast();
        home.gameObject.SetActive(true);
    }

    // A pattern group: its Condition layer wants ground under and air above.
    static TilemapGroup Pattern(Transform prefabs, string name)
    {
        TilemapGroup group = Add<TilemapGroup>(name, prefabs);
        group.gameObject.SetActive(true);
        STETilemap condition = Add<STETilemap>("Condition", group.transform);
        condition.SetTileData(0, 0, new TileData { brushId = Ground }.BuildData());
        // This cell is set to empty explicitly so it still counts in the bounds, which makes the
        // pattern one wide and two tall: ground at (0,0), air at (0,1).
        condition.SetTileData(0, 1, 0xFFFFFFFF);
        return group;
    }

    static GeneratorPresets.Preset Preset(int chunks, int width, int height) =>
        new GeneratorPresets.Preset { chunkCount = chunks, chunkWidth = width, chunkHeight = height };

    public static void BuildGenerator(int seed)
    {
        GeneratorManager manager = Add<GeneratorManager>("GeneratorManager");
        TilemapGenerator generator = Add<TilemapGenerator>("Map");
        generator.gameObject.AddComponent<TilemapGroup>();
        generator.gameObject.AddComponent<PatternGenerator>();
        foreach (string layer in new[] { "Background", "Environment", "Wires", "Ground" })
            Add<STETilemap>(layer, generator.transform).gameObject.SetActive(true);
        // Every ChunkPattern[] field on the generator starts as an empty array, and two of them
        // are replaced below.
        foreach (var patterns in typeof(TilemapGenerator).GetFields().Where(f => f.FieldType == typeof(ChunkPattern[])))
            patterns.SetValue(generator, new ChunkPattern[0]);
        generator.Set("useSeed", true).Set("seed", seed).Set("groundId", Ground).Set("backgroundId", Background).Set("wiresId", Wires);

        GameObject prefabs = new GameObject("Prefabs");
        // The inactive parent keeps the pattern prefabs, and the coin under them, out of
        // FindObjectOfType searches.
        prefabs.SetActive(false);
        TilemapGroup lamp = Pattern(prefabs.transform, "Lamp");
        Add<STETilemap>("Environment", lamp.transform).SetTileData(0, 1, new TileData { brushId = Lamp }.BuildData());
        TilemapGroup coinSpot = Pattern(prefabs.transform, "CoinSpot");
        Coin coin = Add<Coin>("Coin", coinSpot.transform);
        // This is the centre of the air cell (0,1); once a placement offsets it and PrintMap
        // floors it, it prints at that cell.
        coin.transform.localPosition = new Vector3(0.5f, 1.5f);
        coin.gameObject.AddComponent<SpriteRenderer>().sharedMaterial = new Material(null);
        coin.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        coin.gameObject.SetActive(true);
        // Flags 7 set bits 0 to 2, which selects Start, Middle and End chunks.
        generator.chunkEnvironment = new[] { new ChunkPattern { chunkTypes = (ChunkType)7, propability = 0.3f, patterns = new[] { lamp } } };
        generator.mapCoins = new[] { new ChunkPattern { propability = 0.2f, patterns = new[] { coinSpot } } };

        // Presets are indexed by complexity 0 to 2.
        manager.generatorPresets = new GeneratorPresets { generator = generator, presets = new[] { Preset(3, 10, 8), Preset(6, 11, 9), Preset(8, 14, 10) } };
        BuildToast();
        manager.gameObject.SetActive(true);
        generator.gameObject.SetActive(true);

        Rigidbody2D player = Add<Rigidbody2D>("Player");
        player.gameObject.AddComponent<PlayerHealth>();
        // This is the centre of chunk (0,0) at the generator's sizes when this line runs; width 10
        // and height 8 give (5.5, 4.5).
        player.transform.position = new Vector3(generator.chunkWidth / 2 + 0.5f, generator.chunkHeight / 2 + 0.5f);
        player.gameObject.SetActive(true);
    }

    static void PrintMap()
    {
        // The prefab groups sit under an inactive parent, so this finds the Map's group.
        TilemapGroup map = UnityEngine.Object.FindObjectOfType<TilemapGroup>();
        STETilemap ground = map.FindTilemapByName("Ground");
        // Only active coins are found, meaning those instantiated by placements and not the prefab
        // coin.
        var coins = UnityEngine.Object.FindObjectsOfType<Coin>().Select(c => (Mathf.FloorToInt(c.transform.position.x), Mathf.FloorToInt(c.transform.position.y))).ToList();
        // The top row prints first; the columns span only the Ground layer's bounds.
        for (int y = ground.MaxGridY; y >= ground.MinGridY; y--)
        {
            Console.WriteLine(string.Concat(Enumerable.Range(ground.MinGridX, ground.MaxGridX - ground.MinGridX + 1).Select(x =>
            {
                bool Set(string layer) => map.FindTilemapByName(layer).GetTileData(x, y) != 0xFFFFFFFF;
                // Each cell gets one character by priority: coin, Environment, Wires, Ground,
                // Background, else a blank.
                return coins.Contains((x, y)) ? 'o' : Set("Environment") ? 'E' : Set("Wires") ? '+' : Set("Ground") ? '#' : Set("Background") ? '.' : ' ';
            })));
        }
    }

    static int Main(string[] args)
    {
        if (!(args.Length == 1 && args[0] == "Home" || args.Length == 4 && args[0] == "Generator"))
        {
            Console.Error.WriteLine("usage: Home | Generator <level> <complexity> <seed>");
            return 2;
        }
        Engine.RegisterScene("Home", BuildHome);
        Engine.RegisterScene("Generator", () => BuildGenerator(int.Parse(args[3])));
        if (args[0] == "Generator")
        {
            // The box is addressed by scene name, because readers look up the box of the active
            // scene.
            Mail.AddPackage("Generator", "LevelNumber", int.Parse(args[1]));
            Mail.AddPackage("Generator", "Complexity", int.Parse(args[2]));
        }
        SceneManager.LoadScene(args[0]);

        string shown = null;
        for (int frame = 0; frame < 60; frame++)
        {
            Engine.Step(1 / 60f);
            Text toast = UnityEngine.Object.FindObjectOfType<Toast>().GetComponent<Text>();
            // A message prints once per change while it is visible; the same text shown again in a
            // row is not reprinted.
            if (toast.enabled && toast.text != shown)
                Console.WriteLine("Toast: " + (shown = toast.text));
        }
        if (args[0] == "Generator")
            PrintMap();
        return 0;
    }
}
