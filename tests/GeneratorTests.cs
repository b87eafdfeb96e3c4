/*
 * Checks level generation. Flood fills from a cell across open neighbours, Inside lists a rect's
 * cells, and Layer adds a named tilemap to a group. The level must be closed, with every room
 * reachable from the start, wires joined, each cell ground or background, lamps and coins standing
 * on ground, and the same map for the same seed. Further cases check the chunk walk and pattern
 * fitting.
 */
using CreativeSpore.SuperTilemapEditor;
using Cells = System.Collections.Generic.HashSet<UnityEngine.Vector2Int>;

public class GeneratorTests : Run
{
    /// <summary>
    /// The four orthogonal neighbour offsets; index 3 is the cell below.
    /// </summary>
    static readonly Vector2Int[] Sides = { new Vector2Int(1, 0), new Vector2Int(-1, 0), new Vector2Int(0, 1), new Vector2Int(0, -1) };

    /// <summary>
    /// Cells are tested when popped, so closed or repeated cells are pushed but never expanded; the
    /// result holds only open cells reached, and is empty if from is closed.
    /// </summary>
    static Cells Flood(Vector2Int from, System.Func<Vector2Int, bool> open)
    {
        var seen = new Cells();
        var todo = new Stack<Vector2Int>(new[] { from });
        while (todo.Count > 0)
        {
            Vector2Int c = todo.Pop();
            if (open(c) && seen.Add(c))
                Sides.ToList().ForEach(side => todo.Push(c + side));
        }
        return seen;
    }

    /// <summary>
    /// Cells from min up to but not including max: a 2 by 3 rect at (1,1) gives x 1 to 2 and y 1 to
    /// 3, six cells.
    /// </summary>
    static Cells Inside(RectInt r) => (from x in Enumerable.Range(r.x, r.width) from y in Enumerable.Range(r.y, r.height) select new Vector2Int(x, y)).ToHashSet();

    /// <summary>
    /// A child tilemap whose name is the layer name that lookups use.
    /// </summary>
    static STETilemap Layer(GameObject group, string name)
    {
        GameObject layer = Host.Make(0, group.transform, typeof(STETilemap));
        layer.name = name;
        return layer.Get<STETilemap>();
    }

    [Fact]
    public void GeneratesLevel()
    {
        Program.BuildGenerator(7);
        TilemapGenerator map = Object.FindObjectOfType<TilemapGenerator>();
        // Any tile data other than 0xFFFFFFFF counts as a tile.
        bool Has(string layer, Vector2Int c) => map.GetComponent<TilemapGroup>().FindTilemapByName(layer).GetTileData(c.x, c.y) != 0xFFFFFFFF;
        // One rect covering every chunk: the least min and greatest max, with size max minus min,
        // then all its cells.
        Cells all = Inside(map.chunks.values.Select(c => c.chunkBounds).Aggregate((a, b) => new RectInt(Vector2Int.Min(a.min, b.min), Vector2Int.Max(a.max, b.max) - Vector2Int.Min(a.min, b.min))));
        Chunk start = map.chunks.values.First(c => c.chunkType == ChunkType.Start);
        // Open cells are those without ground, flooded from the start room's corner and kept
        // inside the covering rect.
        Cells open = Flood(start.roomBounds.min, c => !Has("Ground", c) && all.Contains(c));
        // No open cell borders a cell outside the rect, so ground closes the level.
        True(open.All(c => Sides.All(side => all.Contains(c + side))));
        // Subset takes the superset first: every room and connection cell must be open and
        // reachable from the start.
        Subset(open, map.chunks.values.Select(c => c.roomBounds).Concat(map.connections.Select(c => c.connectionBounds)).SelectMany(Inside).ToHashSet());
        // Every chunk's wire connection must be reached along wire tiles from the start's.
        Subset(Flood(start.wireConnection, c => Has("Wires", c)), map.chunks.values.Select(c => c.wireConnection).ToHashSet());
        // Each cell has exactly one of ground or background.
        True(all.All(c => Has("Ground", c) != Has("Background", c)));
        var lamps = all.Where(c => Has("Environment", c)).ToList();
        var coins = Object.FindObjectsOfType<Coin>().Select(c => new Vector2Int(Mathf.FloorToInt(c.transform.position.x), Mathf.FloorToInt(c.transform.position.y)));
        True(lamps.Any() && coins.Any() && !lamps.Intersect(coins).Any());
        // Each lamp and coin sits in a cell without ground, with ground in the cell below.
        True(lamps.Concat(coins).All(c => !Has("Ground", c) && Has("Ground", c + Sides[3])));

        // Both snapshots read the same set in the same order, so equal strings mean equal ground.
        string Snapshot() => string.Concat(all.Select(c => Has("Ground", c) ? '#' : '.'));
        string first = Snapshot();
        map.FullGanerateMap();
        Equal(first, Snapshot());
        // Regenerating with the same seed repeats the map; seed 8 changes it.
        map.Set("seed", 8).FullGanerateMap();
        NotEqual(first, Snapshot());
    }

    [Fact]
    public void ChunksWalkOverNeighbours()
    {
        // A Generator with default fields: five distinct chunk positions, connections[0] starting
        // at Start and connections[3] ending at End.
        Generator generator = new GameObject().AddComponent<Generator>();
        generator.Generate();
        Equal(5, generator.chunks.values.Select(c => c.position).Distinct().Count());
        Equal((ChunkType.Start, ChunkType.End), (generator.connections[0].start.chunkType, generator.connections[3].end.chunkType));
        // Each connection joins chunks one step apart on a 12 by 10 grid: (12,0), (-12,0), (0,10)
        // or (0,-10).
        All(generator.connections, c => Contains(c.end.position - c.start.position, Sides.Select(s => new Vector2Int(s.x * 12, s.y * 10))));
    }

    [Fact]
    public void PatternFit()
    {
        GameObject map = Host.Make(0, null, typeof(TilemapGroup), typeof(PatternGenerator));
        STETilemap ground = Layer(map, "Ground"), environment = Layer(map, "Environment");
        // Ground along (0,0) to (2,0), with one more block at (2,1).
        foreach (var (x, y) in new[] { (0, 0), (1, 0), (2, 0), (2, 1) })
            ground.SetTileData(x, y, 1);
        GameObject lamp = Host.Make(0, null, typeof(TilemapGroup));
        // The pattern: a Condition tile at (0,0) and an Environment tile of data 4 at (0,1) above
        // it.
        Layer(lamp, "Condition").SetTileData(0, 0, 1);
        Layer(lamp, "Environment").SetTileData(0, 1, 4);
        var pattern = new ChunkPattern { propability = 1, patterns = new[] { lamp.Get<TilemapGroup>() } };
        List<RectInt> Apply(int height, bool overstep) => map.Get<PatternGenerator>().FindAndApplyPatternsOnArea(
            new RectInt(0, 0, 4, height), pattern, map.Get<TilemapGroup>(), new List<RectInt> { new RectInt(1, 0, 1, 1) }, true, overstep);

        // With height 2 the one fit is the 1 by 2 rect at (0,0), and its lamp is written at (0,1).
        Equal(new[] { new RectInt(0, 0, 1, 2) }, Apply(2, false));
        Equal(4u, environment.GetTileData(0, 1));
        // With height 1 nothing fits unless overstep is true, which gives one fit.
        Empty(Apply(1, false));
        Single(Apply(1, true));
        // 5 has bits 0 and 2 set, returned as the indexes 0 and 2.
        Equal(new[] { 0, 2 }, new ChunkPattern { chunkTypes = (ChunkType)5 }.ReturnSelectedElements());
    }
}
