using Func = System.Func<UnityEngine.Vector2Int, bool>;
using CreativeSpore.SuperTilemapEditor;

public class GeneratorTests
{
    static readonly Vector2Int[] Sides = { new Vector2Int(1, 0), new Vector2Int(-1, 0), new Vector2Int(0, 1), new Vector2Int(0, -1) };

    static bool Has(TilemapGenerator map, string layer, Vector2Int cell) =>
        map.GetComponent<TilemapGroup>().FindTilemapByName(layer).GetTileData(cell.x, cell.y) != 0xFFFFFFFF;

    static HashSet<Vector2Int> Flood(Vector2Int from, Func open)
    {
        var seen = new HashSet<Vector2Int>();
        var todo = new Stack<Vector2Int>(new[] { from });
        while (todo.Count > 0)
        {
            Vector2Int cell = todo.Pop();
            if (open(cell) && seen.Add(cell))
                foreach (Vector2Int side in Sides)
                    todo.Push(cell + side);
        }
        return seen;
    }

    static IEnumerable<Vector2Int> Cells(RectInt r) =>
        from x in Enumerable.Range(r.x, r.width) from y in Enumerable.Range(r.y, r.height) select new Vector2Int(x, y);

    // The example's level: rooms and connections open, walled and reachable; wires join the chunks; background on
    // every other cell; lamps and coins only where their condition holds, apart; one seed, one map.
    [Fact]
    public void GeneratesLevel()
    {
        Host.NewRun();
        Program.BuildGenerator(7);
        TilemapGenerator map = Object.FindObjectOfType<TilemapGenerator>();
        STETilemap ground = map.GetComponent<TilemapGroup>().FindTilemapByName("Ground");
        var bounds = new RectInt(ground.MinGridX, ground.MinGridY, ground.MaxGridX - ground.MinGridX, ground.MaxGridY - ground.MinGridY);
        Chunk start = map.chunks.values.First(c => c.chunkType == ChunkType.Start);

        var open = Flood(start.roomBounds.min, c => !Has(map, "Ground", c) && bounds.Overlaps(new RectInt(c, new Vector2Int(1, 1))));
        Subset(open, map.chunks.values.Select(c => c.roomBounds).Concat(map.connections.Select(c => c.connectionBounds)).SelectMany(Cells).ToHashSet());
        True(open.All(c => c.x > bounds.xMin && c.y > bounds.yMin && c.x < bounds.xMax && c.y < bounds.yMax));
        Subset(Flood(start.wireConnection, c => Has(map, "Wires", c)), map.chunks.values.Select(c => c.wireConnection).ToHashSet());
        True(Cells(bounds).All(c => Has(map, "Ground", c) != Has(map, "Background", c)));

        var lamps = Cells(bounds).Where(c => Has(map, "Environment", c)).ToList();
        var coins = Object.FindObjectsOfType<Coin>().Select(c => new Vector2Int(Mathf.FloorToInt(c.transform.position.x), Mathf.FloorToInt(c.transform.position.y))).ToList();
        NotEmpty(lamps);
        NotEmpty(coins);
        True(lamps.Concat(coins).All(c => !Has(map, "Ground", c) && Has(map, "Ground", c + Sides[3])));
        Empty(lamps.Intersect(coins));

        string Snapshot() => string.Concat(Cells(bounds).Select(c => Has(map, "Ground", c) ? '#' : Has(map, "Environment", c) ? 'E' : '.'));
        string first = Snapshot();
        map.FullGanerateMap();
        Equal(first, Snapshot());
        map.Set("seed", 8).FullGanerateMap();
        NotEqual(first, Snapshot());
    }

    // A walk over neighbouring chunk cells: Start first, End last, a connection for each step.
    [Fact]
    public void ChunkLayout()
    {
        Host.NewRun();
        Generator generator = new GameObject().AddComponent<Generator>();
        generator.chunkCount = 6;
        generator.Generate();
        Equal(6, generator.chunks.values.Select(c => c.position).Distinct().Count());
        Equal(5, generator.connections.Count);
        Equal(ChunkType.Start, generator.connections[0].start.chunkType);
        Equal(ChunkType.End, generator.connections[4].end.chunkType);
        foreach (Connection c in generator.connections)
        {
            Vector2Int step = c.end.position - c.start.position;
            True(Mathf.Abs(step.x) + Mathf.Abs(step.y) == (step.x == 0 ? generator.chunkHeight : generator.chunkWidth));
        }
    }

    // A pattern goes only where its condition matches the ground, off reserved rects, inside the area unless it oversteps.
    [Fact]
    public void PatternFit()
    {
        Host.NewRun();
        GameObject map = Host.Make("Map", 0, 0, null, typeof(TilemapGroup), typeof(PatternGenerator));
        STETilemap ground = Host.Make("Ground", 0, 0, map.transform, typeof(STETilemap)).Get<STETilemap>();
        STETilemap environment = Host.Make("Environment", 0, 0, map.transform, typeof(STETilemap)).Get<STETilemap>();
        foreach (var (x, y) in new[] { (0, 0), (1, 0), (2, 0), (2, 1) })
            ground.SetTileData(x, y, 1);
        GameObject lamp = Host.Make("Lamp", 0, 0, null, typeof(TilemapGroup));
        Host.Make("Condition", 0, 0, lamp.transform, typeof(STETilemap)).Get<STETilemap>().SetTileData(0, 0, 1);
        Host.Make("Environment", 0, 0, lamp.transform, typeof(STETilemap)).Get<STETilemap>().SetTileData(0, 1, 4);
        var pattern = new ChunkPattern { propability = 1, patterns = new[] { lamp.Get<TilemapGroup>() } };
        List<RectInt> Apply(int height, bool overstep) => map.Get<PatternGenerator>().FindAndApplyPatternsOnArea(
            new RectInt(0, 0, 4, height), pattern, map.Get<TilemapGroup>(), new List<RectInt> { new RectInt(1, 0, 1, 1) }, true, overstep);

        Equal(new[] { new RectInt(0, 0, 1, 2) }, Apply(2, false));
        Equal(4u, environment.GetTileData(0, 1));
        Empty(Apply(1, false));
        Single(Apply(1, true));
        Equal(new[] { 0, 2 }, new ChunkPattern { chunkTypes = (ChunkType)5 }.ReturnSelectedElements());
    }
}
