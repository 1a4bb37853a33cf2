// Stand-in for NGUI's Localization: only what the game calls; texts come from a table filled in code.
using System.Collections.Generic;

/// <summary>
/// The current language and the translation table. Setting the language (also to the same one)
/// relocalizes every enabled UILocalize.
/// </summary>
public static class Localization
{
    /// <summary>Language -> key -> text; empty by default, so Get returns the key itself.</summary>
    public static Dictionary<string, Dictionary<string, string>> dictionary =
        new Dictionary<string, Dictionary<string, string>>();

    static string mLanguage = "English";

    public static string language
    {
        get => mLanguage;
        set
        {
            mLanguage = value;
            UILocalize.LocalizeAll();
        }
    }

    /// <summary>Selects the language and relocalizes.</summary>
    public static void LoadAndSelect(string language) => Localization.language = language;

    /// <summary>The text for key in the current language, or the key itself if the table lacks it.</summary>
    public static string Get(string key)
    {
        if (key == null || dictionary == null || mLanguage == null) return key;
        if (dictionary.TryGetValue(mLanguage, out Dictionary<string, string> table) && table != null
            && table.TryGetValue(key, out string text))
            return text;
        return key;
    }
}
