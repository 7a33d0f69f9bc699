using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The languages (localizable.bytes) and the current language's texts, read from
/// Resources/Localization/&lt;language&gt;.json, a flat object of key and text.
/// </summary>
public sealed class LocalizableDataHandler : ConfigHandler<LocalizableDataHandler>
{
    public const string LocalizationFolder = "Localization/";

    private LocalizableConfigRoot _configRoot;
    private Dictionary<string, string> _strings;

    protected override void OnInit()
    {
        isProtobuf = true;
        _configRelativeURL = "localizable.bytes";
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        _configRoot = LocalizableConfigRoot.Parser.ParseFrom(textAsset.bytes);
    }

    /// <summary>
    /// Languages in config order.
    /// </summary>
    public List<LocalizableConfig> GetLanguageList()
    {
        return _configRoot.Languages.toList();
    }

    /// <summary>
    /// Reads the current language's texts again.
    /// </summary>
    public void ReloadCurrentLocalizable()
    {
        TextAsset textAsset = Resources.Load<TextAsset>(LocalizationFolder + Common.GetCurrentLanguage());
        _strings = new Dictionary<string, string>();
        foreach (KeyValuePair<string, object> pair in JsonUtils.ParseDictionary(textAsset.text))
        {
            _strings[pair.Key] = ObjectConvert.toString(pair.Value, string.Empty);
        }
    }

    /// <summary>
    /// The UI packages hold no texts of their own to translate (the code sets every text), so
    /// there is no FairyGUI string table to switch.
    /// </summary>
    public void ReloadFairyLocalizable()
    {
    }

    public override void ChangeLanguage()
    {
        ReloadCurrentLocalizable();
    }

    /// <summary>
    /// The text for key; the key itself when the language has none. Texts are read on first use.
    /// </summary>
    public string GetString(string key)
    {
        if (_strings == null)
        {
            ReloadCurrentLocalizable();
        }

        string text;
        if (_strings.TryGetValue(key, out text))
        {
            return text;
        }
        return key;
    }
}
