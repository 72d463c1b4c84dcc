using System;
using UnityEngine;

/// <summary>
/// Loads the UI text from Resources/Languages/English.json in Awake and raises OnLanguageChanged in
/// Start, once the listeners that subscribe in Awake are in.
/// </summary>
public class LanguageManager : MonoBehaviour
{
    public static Language _currLanguage;
    public static event Action OnLanguageChanged;

    void Awake()
    {
        _currLanguage = ScriptableObject.CreateInstance<Language>();
        JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("Languages/English").text, _currLanguage);
    }

    void Start()
    {
        if (OnLanguageChanged != null) { OnLanguageChanged(); }
    }
}
