using UnityEngine;

/// <summary>
/// Texts by key from the language table; "XXX" marks where the code puts a number.
/// </summary>
public class LanguageLocalizationManager : UnityGlobalObject<LanguageLocalizationManager>
{
    private CSV _language;

    void Awake()
    {
        _language = new CSV();
        _language.loadDataPublic(Resources.Load<TextAsset>("language").bytes);
    }

    public string GetString(string key)
    {
        for (int i = 1; i < _language.getCount(); i++)
        {
            if (_language.getString(i, 0) == key)
            {
                return _language.getString(i, "text");
            }
        }
        return key;
    }
}
