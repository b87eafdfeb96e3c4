using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SessionTests
{
    class Listener : MonoBehaviour
    {
        public int heard;

        [Messenger.Handler(Events.OnUIUpdated)]
        private void Heard() => heard++;
    }

    // A mailed level and complexity; the events counted and mailed to PostLevel; the save adds them up.
    [Fact]
    public void LevelSession()
    {
        Host.NewRun();
        Engine.RegisterScene("Generator", () => Program.BuildGenerator(7));
        Mail.AddPackage("Generator", "LevelNumber", 3);
        Mail.AddPackage("Generator", "Complexity", 1);
        SceneManager.LoadScene("Generator");
        Engine.Step();
        Equal("Level 3", Object.FindObjectOfType<Toast>().GetComponent<Text>().text);
        TilemapGenerator map = Object.FindObjectOfType<TilemapGenerator>();
        Equal((6, 11), (map.chunks.values.Count(), map.chunkWidth));

        foreach (Events e in new[] { Events.OnCoinCollected, Events.OnCoinCollected, Events.OnPlayerDied, Events.OnEnemyDied, Events.OnLevelEnded })
            Messenger.Invoke(e);
        Equal("PostLevel", SceneManager.GetActiveScene().name);
        Equal((2, 1, 1, 4, true, false), (Mail.GetPackage("Coins", 0), Mail.GetPackage("Deaths", 0), Mail.GetPackage("Enemies", 0),
            Mail.GetPackage("LevelNumber", 0), Mail.GetPackage("Generator", false), Mail.GetPackage("End", true)));
        IsType<System.TimeSpan>(Mail.GetPackage<object>("Time", null));

        Engine.Reset();
        Equal((2, 1, 1), (GameManager.Data.coins, GameManager.Data.deaths, GameManager.Data.generatorLevels));
    }

    [Fact]
    public void MessengerCallsPrivateHandlersOfLiveObjects()
    {
        Host.NewRun();
        Listener listener = new GameObject().AddComponent<Listener>();
        Messenger.RegisterAll(listener);
        Messenger.Invoke(Events.OnUIUpdated);
        Object.DestroyImmediate(listener.gameObject);
        Messenger.Invoke(Events.OnUIUpdated);
        Equal(1, listener.heard);
    }

    [Fact]
    public void MailIsReadInTheSceneItWasSentTo()
    {
        Host.NewRun();
        SceneManager.LoadScene("Level");
        Mail.AddPackage("Other", "Key", 5);
        Equal(0, Mail.GetPackage("Key", 0));
        Mail.AddPackage("Level", "Key", 6);
        Equal(6, Mail.GetPackage("Key", 0));
    }
}
