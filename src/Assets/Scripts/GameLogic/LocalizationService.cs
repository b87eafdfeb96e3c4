/*
 * Returns localized strings from the Localization text resource, which is parsed into key=value
 * pairs on the first lookup.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LocalizationService : ISSingleton<LocalizationService>
{
    private Dictionary<string, string> texts;

    public string GetTextByKey(string key)
    {
        if (texts == null)
        {
            // Lines without '=' are skipped, a value ends at a second '=', and duplicate keys
            // throw.
            texts = Resources.Load<TextAsset>("Localization").text.Split('\n').Where(line => line.Contains('='))
                .ToDictionary(line => line.Split('=')[0].Trim(), line => line.Split('=')[1].Trim());
        }
        return texts[key];
    }
}
