using UnityEngine;

/// <summary>
/// Shared helpers: logging, localized texts, user defaults (PlayerPrefs) and device checks.
/// </summary>
public static class Common
{
    public const string LanguageKey = "language";
    public const string DefaultLanguage = "en";

    public static void Log(object message)
    {
        Debug.Log(message);
    }

    /// <summary>
    /// Start-up profiling lines.
    /// </summary>
    public static void PropertyTestLog(string message)
    {
        Debug.Log(message);
    }

    /// <summary>
    /// The text for key in the current language; a key with no text gives the key itself.
    /// </summary>
    public static string LocalizedStringForKey(object key)
    {
        if (key == null)
        {
            return string.Empty;
        }
        return ConfigHandler<LocalizableDataHandler>.Instance.GetString(key.ToString());
    }

    /// <summary>
    /// Config texts (the true form) and interface texts share one table here, so both forms read
    /// it alike.
    /// </summary>
    public static string LocalizedStringForKey(object key, bool isConfigText)
    {
        return LocalizedStringForKey(key);
    }

    /// <summary>
    /// The chosen language's file name, "en" until one is chosen.
    /// </summary>
    public static string GetCurrentLanguage()
    {
        string language = StringFromUserDefaults(LanguageKey);
        return string.IsNullOrEmpty(language) ? DefaultLanguage : language;
    }

    public static void SetCurrentLanguage(string language)
    {
        SetStringToUserDefaults(language, LanguageKey);
    }

    public static bool BoolFromUserDefaults(string key)
    {
        return PlayerPrefs.GetInt(key, 0) != 0;
    }

    public static void SetBoolToUserDefaults(bool value, string key)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static int IntegerFromUserDefaults(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    public static void SetIntegerToUserDefaults(int value, string key)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// string.Empty when nothing is stored.
    /// </summary>
    public static string StringFromUserDefaults(string key)
    {
        return PlayerPrefs.GetString(key, string.Empty);
    }

    public static void SetStringToUserDefaults(object value, string key)
    {
        PlayerPrefs.SetString(key, value == null ? string.Empty : value.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// True on screens as tall as the iPhone X family (height over twice the width); the
    /// 750 x 1334 console screen is not.
    /// </summary>
    public static bool CheckIsIPhone10()
    {
        return (float)Screen.height / Screen.width > 2f;
    }

    /// <summary>
    /// Sorting layers only order what a renderer draws; nothing is drawn here, so the layer is not
    /// kept.
    /// </summary>
    public static void ChangeGraphicsLayer(FairyGUI.DisplayObject displayObject, object layer)
    {
    }
}
