/// <summary>
/// Builds a generated level, shrinks the player's collider so it touches one coin at a time, moves
/// it onto two coins, and checks each coin vanished with a playing effect at its place and that
/// ending the level mails a coin count of 2.
/// </summary>
public class CoinTests : Run
{
    [Fact]
    public void CoinsCollected()
    {
        Program.BuildGenerator(7);
        // The prefab sits under an inactive parent, so FindObjectsOfType, which skips inactive
        // objects, finds only spawned copies.
        GameObject effect = Host.Make(0, Host.Make().transform, typeof(ParticleSystem), typeof(AutoDestroy)).On();
        effect.Get<AutoDestroy>().Set("delay", 1f);
        Host.Make(0, null, typeof(Root), typeof(SceneEffects)).On().Get<SceneEffects>().Set("coinParticlePfb", effect.Get<ParticleSystem>());
        Transform player = Object.FindObjectOfType<PlayerHealth>().transform;
        player.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.1f, 0.1f);
        Coin[] coins = Object.FindObjectsOfType<Coin>().Take(2).ToArray();
        var places = new List<Vector3>();
        foreach (Coin coin in coins)
        {
            places.Add(player.position = coin.transform.position);
            Engine.Step();
        }
        True(coins.All(c => c == null));
        Equal(places, Object.FindObjectsOfType<ParticleSystem>().Where(p => p.isPlaying).Select(p => p.transform.position));
        Messenger.Invoke(Events.OnLevelEnded);
        Equal(2, Mail.GetPackage("Coins", 0));
    }
}
