/*
 * Holds player progress and settings as public fields that GameManager stores as JSON. The counter
 * methods add without bounds, so negative counts subtract.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerData
{
    public int coins;
    public int deaths;
    public int generatorLevels;
    public List<int> openedSkins = new List<int>();
    public List<int> openedChests = new List<int>();
    public Settings settings = new Settings();

    public void AddDeaths(int count)
    {
        deaths += count;
    }

    public void IncrementGeneratorLevels()
    {
        generatorLevels++;
    }

    public void AddCoins(int count)
    {
        coins += count;
    }

    public bool IsChestWasOpened(int id)
    {
        return openedChests.Contains(id);
    }
}

[Serializable]
public class Settings
{
    /// <summary>
    /// These are the defaults for fresh data: full volumes and distortion on.
    /// </summary>
    public float music = 1;
    public float sound = 1;
    public bool distortion = true;
}
