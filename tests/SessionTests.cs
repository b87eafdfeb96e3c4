/*
 * Checks a level session from loading to the PostLevel scene with its mail and saved totals, that
 * Messenger calls private handlers of live objects only, and that mail is read only in the scene
 * it was sent to.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SessionTests : Run
{
    [Fact]
    public void LevelSession()
    {
        // Mail addressed to Generator gives the level number 3 and complexity 1 on load.
        Engine.RegisterScene("Generator", () => Program.BuildGenerator(7));
        Mail.AddPackage("Generator", "LevelNumber", 3);
        Mail.AddPackage("Generator", "Complexity", 1);
        SceneManager.LoadScene("Generator");
        Engine.Step();
        Equal("Level 3", Object.FindObjectOfType<Toast>().GetComponent<Text>().text);
        Equal(6, Object.FindObjectOfType<TilemapGenerator>().chunks.values.Count());
        // Two coins, a death, an enemy kill, then level end, which loads PostLevel.
        foreach (var e in new[] { Events.OnCoinCollected, Events.OnCoinCollected, Events.OnPlayerDied, Events.OnEnemyDied, Events.OnLevelEnded })
            Messenger.Invoke(e);
        Equal("PostLevel", SceneManager.GetActiveScene().name);
        // PostLevel reads the counts, level number 4, one past the 3 sent, Generator true and End
        // false.
        Equal("2 1 1 4 True False", string.Join(" ", "Coins Deaths Enemies LevelNumber Generator End".Split().Select(k => Mail.GetPackage<object>(k, null))));
        IsType<System.TimeSpan>(Mail.GetPackage<object>("Time", null));
        Engine.Reset();
        // After Reset, GameManager.Data still holds the session's coins, deaths and generator
        // level count.
        Equal((2, 1, 1), (GameManager.Data.coins, GameManager.Data.deaths, GameManager.Data.generatorLevels));
    }

    [Fact]
    public void MessengerCallsPrivateHandlersOfLiveObjectsOnly()
    {
        Listener listener = Listener.Make();
        Messenger.Invoke(Events.OnEnemyDied);
        // The destroyed listener gets no second call.
        Object.DestroyImmediate(listener.gameObject);
        Messenger.Invoke(Events.OnEnemyDied);
        Equal(1, listener.heard);
    }

    [Fact]
    public void MailIsReadInTheSceneItWasSentTo()
    {
        SceneManager.LoadScene("Menu");
        Mail.AddPackage("Other", "Key", 5);
        // Mail sent to another scene is not seen in Menu, so the default 0 comes back.
        Equal(0, Mail.GetPackage("Key", 0));
        Mail.AddPackage("Menu", "Key", 6);
        Equal(6, Mail.GetPackage("Key", 0));
    }
}
