/*
 * Hands values between scenes: packages are filed under an address and read from the box named
 * after the active scene.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public static class Mail
{
    private static readonly Dictionary<string, Dictionary<string, object>> boxes = new Dictionary<string, Dictionary<string, object>>();

    public static void AddPackage(string address, string key, object value)
    {
        boxes.TryAdd(address, new Dictionary<string, object>());
        boxes[address][key] = value;
    }

    public static T GetPackage<T>(string key, T defaultValue)
    {
        // Packages stay after they are read; a missing box or key gives defaultValue, and a value
        // of another type throws on the cast.
        return boxes.TryGetValue(SceneManager.GetActiveScene().name, out var box) && box.TryGetValue(key, out object value) ? (T)value : defaultValue;
    }
}
