using System.Collections.Generic;
using UnityEngine.SceneManagement;

public static class Mail
{
    private static readonly Dictionary<string, Dictionary<string, object>> boxes = new Dictionary<string, Dictionary<string, object>>();

    public static void AddPackage(string address, string key, object value)
    {
        if (!boxes.ContainsKey(address))
            boxes[address] = new Dictionary<string, object>();
        boxes[address][key] = value;
    }

    public static T GetPackage<T>(string key, T defaultValue)
    {
        Dictionary<string, object> box;
        object value;
        if (boxes.TryGetValue(SceneManager.GetActiveScene().name, out box) && box.TryGetValue(key, out value))
            return (T)value;
        return defaultValue;
    }
}
