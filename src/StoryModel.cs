/*
 * Decides during construction whether a story dialog is due, and shows it if so. Story entries
 * come from a JSON text asset under Data/Story/ named after the current language. An entry is
 * shown only when its index exists and its careerNumberTotal equals the player's total; the
 * profile's story index then moves one past it. Entry 0 is the tutorial: showing it also prepares
 * the tutorial race and passes isRace as true.
 */
using UnityEngine;

public class StoryModel
{
    public delegate void ShowStoryDelegate(string name, string dialogText, bool isRace);
    public static event ShowStoryDelegate ShowStoryDialogEvent;

    public delegate void CloseStoryDelegate();
    public static event CloseStoryDelegate CloseDialogEvent;

    public delegate bool StoryDialogStatusDelegate();
    public static event StoryDialogStatusDelegate GetStoryDialogStatusEvent;

    private int m_currentStoryIndex;

    private StoryData m_storyData;

    private string PATH_TO_FILES = "Data/Story/";

    public StoryModel(int storyIndex, int careerNumberTotal, int softCurrency)
    {
        if(storyIndex == 1 && softCurrency <= 0)
        {
            // A player at story 1 with no soft currency gets the tutorial entry again. For
            // example, index 1 with 0 currency shows entry 0 if its career total matches, and the
            // saved index stays at 1.
            storyIndex = 0;
        }
        LoadGameData();
        if (storyIndex < m_storyData.storyDialogsData.Length && m_storyData.storyDialogsData[storyIndex].careerNumberTotal == careerNumberTotal)
        {
            if(storyIndex == 0)
            {
                LoadOfGame.Instance.SetDataForTutorialRace();
                ShowStoryDialog(storyIndex, true);
            }
            else
            {
                ShowStoryDialog(storyIndex, false);
            }
            ProfileController.Instance.SetStoryIndex(storyIndex + 1);
        }
    }

    private void LoadGameData()
    {
        var textAsset = Resources.Load<TextAsset>(PATH_TO_FILES + LocalizationManager.Instance.CurrentLanguage);
        m_storyData = JsonUtility.FromJson<StoryData>(textAsset.text);
    }

    private void ShowStoryDialog(int storyNumber, bool isRace)
    {
        m_currentStoryIndex = storyNumber;
        string characterName = string.Empty;
        string story = string.Empty;
        characterName = m_storyData.storyDialogsData[storyNumber].characterName;
        story = m_storyData.storyDialogsData[storyNumber].text;
        if (ShowStoryDialogEvent != null)
        {
            ShowStoryDialogEvent(characterName, story, isRace);
        }
    }

    public bool GetStoryDialogStatus()
    {
        if(GetStoryDialogStatusEvent != null)
        {
            // Asks the subscribed handler; the result is false when nothing is subscribed.
            return GetStoryDialogStatusEvent();
        }
        return false;
    }

}
