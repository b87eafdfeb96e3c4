public class SessionTests
{
	[Fact]
	public void LevelSession()
	{
		Host.NewRun();
		var x = new GameObject().AddComponent<GeneratorManager>();
		Object.DestroyImmediate(x.gameObject);
		TilemapGenerator g = null;
		Engine.RegisterScene("Generator", () => g = GeneratorTests.Build(7));
		Mail.AddPackage("Generator", "LevelNumber", 3);
		Mail.AddPackage("Generator", "Complexity", 1);
		SceneManager.LoadScene("Generator");
		Engine.Step();
		Equal("Level 3", g.GetComponent<Text>().text);
		Equal(6, g.chunks.values.Count());
		foreach (var e in new[] { 3, 3, 1, 4, 2 }) Messenger.Invoke((Events)e);
		Equal("PostLevel", SceneManager.GetActiveScene().name);
		StartsWith("2 1 1 4 True False 00:", string.Join(" ", "Coins Deaths Enemies LevelNumber Generator End Time".Split().Select(k => Mail.GetPackage<object>(k, null))));
		Equal((0, 0), (x.deaths, Mail.GetPackage("Complexity", 0)));
		Engine.Reset();
		var d = GameManager.Data;
		Equal((2, 1, 1), (d.coins, d.deaths, d.generatorLevels));
	}
}
