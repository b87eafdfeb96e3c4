/*
 * Keeps one PlayerData, which is read from a JSON file in the persistent data path on the first
 * access to Data. Skin and chest unlocks change only the data in memory; the file is rewritten
 * only when Save is called.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GameManager : ISSingleton<GameManager>
{
    public List<SkinViewData> skins = new List<SkinViewData>();

    private PlayerData data;

    public static PlayerData Data
    {
        get
        {
            if (Instance.data == null)
                Instance.data = Load();
            return Instance.data;
        }
    }

    private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerData.json");

    private static PlayerData Load()
    {
        return File.Exists(FilePath) ? JsonUtility.FromJson<PlayerData>(File.ReadAllText(FilePath)) : new PlayerData();
    }

    public void Save()
    {
        File.WriteAllText(FilePath, JsonUtility.ToJson(Data));
    }

    public SkinViewData[] GetAvalibleSkins()
    {
        SkinViewData[] avalible = skins.FindAll(skin => !Data.openedSkins.Contains(skin.id)).ToArray();
        // Returns null, not an empty array, once every skin is opened.
        return avalible.Length > 0 ? avalible : null;
    }

    public void OpenSkin(int id)
    {
        // Duplicates are not checked, and nothing reaches disk until Save.
        Data.openedSkins.Add(id);
    }

    public void OpenChest(int id)
    {
        Data.openedChests.Add(id);
    }
}
