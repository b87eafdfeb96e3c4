public class CoinTests
{
	[Fact]
	public void CoinsCollected()
	{
		Host.NewRun();
		GeneratorTests.Build(7);
		var p = Host.Make("Fx", 0, 0, Host.Make("Prefabs").transform, typeof(ParticleSystem));
		p.SetActive(true);
		new GameObject().AddComponent<Root>().gameObject.AddComponent<SceneEffects>().Set("coinParticlePfb", p.GetComponent<ParticleSystem>());
		var pl = new GameObject().AddComponent<Rigidbody2D>();
		pl.gameObject.AddComponent<BoxCollider2D>().size = Vector2.one / 9;
		var coins = Object.FindObjectsOfType<Coin>().Take(2).ToArray();
		var at = coins.Select(c => { pl.transform.position = c.transform.position; Engine.Step(); return pl.transform.position; }).ToList();
		All(coins, c => True(c == null));
		Equal(at, Object.FindObjectsOfType<ParticleSystem>().Where(f => f.isPlaying).Select(f => f.transform.position));
		Messenger.Invoke(Events.OnLevelEnded);
		Equal(2, Mail.GetPackage("Coins", 0));
	}
}
