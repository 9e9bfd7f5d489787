/*
 * Loads a key-to-text table for the device language and serves lookups from it. Awake picks "ru"
 * for a Russian system language and "en" otherwise, keeps the object across scenes and loads the
 * JSON file named by that code. CareerModel and LoadOfGame read the same code through
 * CurrentLanguage.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LocalizationData
{
    public LocalizationItem[] items;
}

[System.Serializable]
public class LocalizationItem
{
    public string key;
    public string value;
}

public class LocalizationManager : MonoBehaviour
{
    private const string MISSING_TEXT = "Localized text not found";

    private Dictionary<string, string> m_localizedText;

    private static LocalizationManager m_instance;
    private const string PATH_TO_FILES = "Data/Localization/";

    private string m_currentLanguage = ENGLISH;
    private const string ENGLISH = "en";
    private const string RUSSIAN = "ru";

    private bool m_isReady;

    public static LocalizationManager Instance
    {
        get { return m_instance; }
    }

    public string CurrentLanguage
    {
        get { return m_currentLanguage; }
    }

    void Awake()
    {
        if (m_instance == null)
        {
            m_instance = this;
        }
        else if (m_instance != this)
        {
            Destroy(gameObject);
        }

        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            m_currentLanguage = RUSSIAN;
        }
        else
        {
            m_currentLanguage = ENGLISH;
        }


        DontDestroyOnLoad(gameObject);

        LoadLocalizedText(m_currentLanguage);
    }

    public void LoadLocalizedText(string fileName)
    {
        var path = PATH_TO_FILES + fileName;

        // The table is replaced on every load, so an earlier language's keys do not linger.
        m_localizedText = new Dictionary<string, string>();

        TextAsset targetFile = Resources.Load<TextAsset>(path);

        if (targetFile != null)
        {
            LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(targetFile.text);

            for (int i = 0; i < loadedData.items.Length; i++)
            {
                // Keys must be unique, because Dictionary.Add throws on a repeated key.
                m_localizedText.Add(loadedData.items[i].key, loadedData.items[i].value);
            }
        }
        else
        {
            Debug.LogError("Cannot find file!");
        }
        // Set even when the file is missing, so ready means a load was tried, with an empty table
        // on failure.
        m_isReady = true;
    }
    public string GetLocalizedValue(string key) 
    {
        // Unknown keys yield the placeholder text instead of throwing.
        var result = MISSING_TEXT;
        if (m_localizedText.ContainsKey(key)) 
        {
            result = m_localizedText[key];
        }
        return result;
    }

    public bool GetIsReady()
    {
        return m_isReady;
    }
}
