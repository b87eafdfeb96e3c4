/*
 * Counts coins, player deaths and enemy kills during one generated level and hands them to the
 * PostLevel scene. Awake registers the message handlers and reads the level number and complexity
 * from Mail, and Start stamps the start time. The level-end handler packs the tallies, adds them
 * to the saved game data and loads PostLevel.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GeneratorManager : MonoBehaviour
{
    public GeneratorPresets generatorPresets;
    public int levelNumber = -1;
    public int complexity = -1;

    int coins = 0;
    public int deaths;
    int enemies;

    DateTime startTime;

    private void Awake()
    {
        Messenger.RegisterAll(this);
        levelNumber = Mail.GetPackage<int>("LevelNumber", levelNumber);
        complexity = Mail.GetPackage<int>("Complexity", complexity);
        // Runs after complexity is read, so the presets get the delivered value instead of the -1
        // field default.
        generatorPresets.Init(complexity);
    }

    void Start()
    {
        Toast.Show(ISSingleton<LocalizationService>.Instance.GetTextByKey("text_level") + " " + levelNumber);
        startTime = DateTime.Now;
    }

    [Messenger.Handler(Events.OnPlayerDied)]
    void OnPlayerDied()
    {
        deaths++;
    }

    [Messenger.Handler(Events.OnLevelEnded)]
    void OnLevelEnded()
    {
        MyAnalytics.CustomEvent("Generator/LevelCompleted");
        Mail.AddPackage("PostLevel", "Coins", coins);
        Mail.AddPackage("PostLevel", "Deaths", deaths);
        // Elapsed wall-clock time since Start, as a TimeSpan.
        Mail.AddPackage("PostLevel", "Time", DateTime.Now - startTime);
        Mail.AddPackage("PostLevel", "Enemies", enemies);

        GameManager.Data.AddDeaths(deaths);
        GameManager.Data.IncrementGeneratorLevels();
        GameManager.Data.AddCoins(coins);


        // Saved before LoadScene, which replaces the current scene.
        ISSingleton<GameManager>.Instance.Save();
        Mail.AddPackage("PostLevel", "End", false);
        Mail.AddPackage("PostLevel", "Generator", true);
        // Passes the next level's number, one past the current.
        Mail.AddPackage("PostLevel", "LevelNumber", levelNumber + 1);
        SceneManager.LoadScene("PostLevel");
    }

    [Messenger.Handler(Events.OnCoinCollected)]
    void OnCoinCollected()
    {
        coins++;
        Messenger.Invoke(Events.OnUIUpdated);
    }

    [Messenger.Handler(Events.OnEnemyDied)]
    public void OnEnemyDied()
    {
        enemies++;
    }
}
