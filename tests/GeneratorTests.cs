global using System.Collections.Generic;
global using System.Linq;
global using UnityEngine;
global using UnityEngine.SceneManagement;
global using UnityEngine.UI;
global using Xunit;
global using static Xunit.Assert;
using CreativeSpore.SuperTilemapEditor;

public class GeneratorTests
{
	const uint E = ~0u;
	static STETilemap L(string n, GameObject p) => Host.Make(n, 0, 0, p.transform, typeof(STETilemap)).GetComponent<STETilemap>();
	static IEnumerable<Vector2Int> C(RectInt r) => from x in Enumerable.Range(r.x, r.width) from y in Enumerable.Range(r.y, r.height) select new Vector2Int(x, y);
	static TilemapGroup P(uint e)
	{
		var g = Host.Make("P", 0, 0, null, typeof(TilemapGroup));
		L("Condition", g).SetTileData(0, 0, 0);
		L("Environment", g).SetTileData(0, 1, e);
		return g.GetComponent<TilemapGroup>();
	}
	internal static TilemapGenerator Build(int seed)
	{
		var o = Host.Make("Map", 0, 0, null, typeof(Text), typeof(Toast), typeof(GeneratorManager), typeof(TilemapGroup), typeof(PatternGenerator), typeof(TilemapGenerator));
		o.GetComponent<Toast>().Set("text", o.GetComponent<Text>());
		foreach (var n in "Background Environment Wires Ground".Split()) L(n, o);
		var s = P(E);
		var c = Host.Make("Coin", .5f, 1.5f, s.transform, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Coin));
		c.GetComponent<SpriteRenderer>().sharedMaterial = new Material(null);
		c.GetComponent<BoxCollider2D>().isTrigger = true;
		c.SetActive(true);
		var g = o.GetComponent<TilemapGenerator>().Set("useSeed", true).Set("seed", seed);
		g.chunkEnvironment = new[] { new ChunkPattern { chunkTypes = (ChunkType)7, propability = .3f, patterns = new[] { P(4) } } };
		g.mapCoins = new[] { new ChunkPattern { propability = .2f, patterns = new[] { s } } };
		o.GetComponent<GeneratorManager>().generatorPresets = new GeneratorPresets { generator = g, presets = new[] { null, new GeneratorPresets.Preset { chunkCount = 6, chunkWidth = 11, chunkHeight = 9 } } };
		o.SetActive(true);
		return g;
	}

	[Fact]
	public void GeneratesLevel()
	{
		Host.NewRun();
		var g = Build(7);
		var m = g.GetComponent<TilemapGroup>();
		bool S(string n, Vector2 p) => m.FindTilemapByName(n).GetTileData(p) != E;
		var w = C(new RectInt(-99, -99, 199, 199)).ToList();
		var k = g.connections.Select(c => c.start).Append(g.connections[3].end).ToList();
		var seen = new HashSet<Vector2Int>();
		void F(Vector2Int p) { if (S("Background", p) && !S("Ground", p) && seen.Add(p)) for (int d = -1; d < 2; d += 2) { F(p + new Vector2Int(d, 0)); F(p + new Vector2Int(0, d)); } }
		F(k[0].roomBounds.min);
		Subset(seen, g.chunks.values.Select(c => c.roomBounds).Concat(g.connections.Select(c => c.connectionBounds)).SelectMany(C).ToHashSet());
		bool Fit(Vector2 p) => S("Ground", p + Vector2.down) && !S("Ground", p);
		var e = g.chunks.values.SelectMany(c => c.environment).Select(r => r.center).ToList();
		True(e.Count > 5);
		All(e, p => True(S("Environment", p) && Fit(p)));
		All(Object.FindObjectsOfType<Coin>(), c => True(Fit(c.transform.position)));
		Equal("Start Middle Middle Middle End", string.Join(" ", k.Select(c => c.chunkType)));
		All(g.connections, c => True(Vector2.Distance(c.end.position, c.start.position) is 12 or 10));
		string D() => string.Concat(w.Select(p => S("Ground", p) ? 1 : S("Environment", p) ? 2 : 0));
		var d7 = D();
		g.FullGanerateMap();
		Equal(d7, D());
		g.Set("seed", 8).FullGanerateMap();
		NotEqual(d7, D());
	}

	[Fact]
	public void PatternFit()
	{
		Host.NewRun();
		var o = Host.Make("Map", 0, 0, null, typeof(TilemapGroup), typeof(PatternGenerator));
		var gr = L("Ground", o);
		L("Environment", o);
		foreach (var (x, y) in new[] { (0, 0), (1, 0), (2, 0), (2, 1) }) gr.SetTileData(x, y, 0);
		List<RectInt> F(int h, bool v) => o.GetComponent<PatternGenerator>().FindAndApplyPatternsOnArea(new RectInt(0, 0, 4, h), new ChunkPattern { patterns = new[] { P(4) } }, o.GetComponent<TilemapGroup>(), new List<RectInt> { new RectInt(1, 0, 1, 1) }, false, v);
		Equal(new[] { new RectInt(0, 0, 1, 2) }, F(2, false));
		Equal((0, 1), (F(1, false).Count, F(1, true).Count));
		Equal(new[] { 0, 2 }, new ChunkPattern { chunkTypes = (ChunkType)5 }.ReturnSelectedElements());
	}
}
