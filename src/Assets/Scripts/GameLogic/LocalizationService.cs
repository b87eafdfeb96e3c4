using System.Collections.Generic;
using UnityEngine;

public class LocalizationService : ISSingleton<LocalizationService>
{
    private Dictionary<string, string> texts;

    public string GetTextByKey(string key)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string>();
            foreach (string line in Resources.Load<TextAsset>("Localization").text.Split('\n'))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                    texts[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
            }
        }
        return texts[key];
    }
}
