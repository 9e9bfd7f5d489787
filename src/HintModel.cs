/*
 * Holds the pending tutorial hints and steps through their dialog pages, raising static events so
 * views can show and close them. The dictionary maps each hint type to its ordered pages and is
 * supplied by whoever answers GetDictionary. A type is removed once its last page is shown, or at
 * construction if the profile lists it as completed. Page text comes from a per-language JSON file
 * indexed by hint type and page.
 */
using System.Collections.Generic;
using UnityEngine;

public class HintModel
{
    public delegate void ShowHintDelegate(HintType type, HintValues values, string text);
    public delegate void CloseHintDelegate(HintType type, HintValues values);
    public delegate System.Collections.ICollection HintDictionaryDelegate();

    public static event ShowHintDelegate ShowHintEvent;
    public static event CloseHintDelegate CloseHintEvent;
    public static event HintDictionaryDelegate GetDictionary;

    /// <summary>
    /// The last shown type and values; CloseHint reports these, so closing always targets the
    /// previous hint.
    /// </summary>
    private HintType m_tempType;
    private HintValues m_tempValues;
    private Dictionary<HintType, HintValues[]> m_hintsDictionary = new Dictionary<HintType, HintValues[]>();
    private int m_hintIndex;
    string PATH_TO_FILES = "Data/Hints/";
    private TutorialData m_hintData;

    public HintModel(List<int> completedHints)
    {
        CreateDictionary();
        RemoveCompletedHints(completedHints);
        LoadGameData();
    }

    private void LoadGameData()
    {
        TextAsset file = Resources.Load<TextAsset>(PATH_TO_FILES + LocalizationManager.Instance.CurrentLanguage);
        m_hintData = JsonUtility.FromJson<TutorialData>(file.text);
    }

    public void ShowHint(HintType type)
    {
        if (ShowHintEvent != null)
        {
            if (!m_hintsDictionary.ContainsKey(type))
            {
                return;
            }

            // Switching to a different type restarts at page 0; repeating the same type continues
            // from the stored page index.
            if (type != m_tempType)
            {
                m_hintIndex = 0;
            }

            CloseHint();

            m_tempType = type;
            m_tempValues = m_hintsDictionary[type][m_hintIndex];
            ShowHintEvent.Invoke(type, m_tempValues, m_hintData.hintData[(int)type].hintDialogsData[m_hintIndex].text);

            m_hintIndex++;
            // Example: a type with 3 pages reaches 3 after the third show. It is then recorded as
            // completed in the profile and removed, so later calls for it return early.
            if (m_hintIndex == m_hintsDictionary[type].Length)
            {
                ProfileController.Instance.AddCompletedHint((int)type);
                m_hintIndex = 0;
                RemoveHintType(type);
            }
        }
    }

    public void ShowNextHint()
    {
        if (ShowHintEvent != null)
        {
            ShowHint(m_tempType);
        }
    }

    public void CloseHint()
    {
        if (CloseHintEvent != null)
        {
            CloseHintEvent.Invoke(m_tempType, m_tempValues);
        }
    }

    public void CreateDictionary()
    {
        if (GetDictionary != null)
        {
            // Without a GetDictionary subscriber, the empty dictionary from the field initializer
            // is kept and no type is pending.
            m_hintsDictionary = GetDictionary.Invoke() as Dictionary<HintType, HintValues[]>;
        }
    }

    public bool IsTypeExistInDictionary(HintType type)
    {
        return m_hintsDictionary.ContainsKey(type);
    }

    public void RemoveHintType(HintType type)
    {
        if (m_hintsDictionary.ContainsKey(type))
        {
            m_hintsDictionary.Remove(type);
        }
    }

    private void RemoveCompletedHints(List<int> completedHints)
    {
        foreach (var intType in completedHints)
        {
            var type = (HintType) intType;
            m_hintsDictionary.Remove(type);
        }
    }
}
