/*
 * Drives one shared dialog panel for career and story conversations, listening only while enabled.
 * Career dialogs show a sprite looked up by enemy number, and story dialogs use the default
 * character sprite. A close event from either model hides the panel, and StoryModel can ask
 * whether the panel is visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogView : MonoBehaviour
{
    [SerializeField]
    private GameObject m_dialogPanel;
    [SerializeField]
    private Image m_enemyImage;
    [SerializeField]
    private Text m_dialogText;
    [SerializeField]
    private GameObject m_raceButton;
    [SerializeField]
    private GameObject m_continueButton;
    [SerializeField]
    private Text m_enemyName;
    [SerializeField]
    private Sprite m_defaultCharacter;

    private void OnEnable()
    {
        CareerModel.ShowCareerDialogEvent += ShowDialog;
        CareerModel.CloseDialogEvent  += CloseDialog;
        StoryModel.ShowStoryDialogEvent += ShowStoryDialog;
        StoryModel.CloseDialogEvent += CloseDialog;
        StoryModel.GetStoryDialogStatusEvent += GetDialogPanelStatus;
    }

    private void OnDisable()
    {
        CareerModel.ShowCareerDialogEvent -= ShowDialog;
        CareerModel.CloseDialogEvent -= CloseDialog;
        StoryModel.ShowStoryDialogEvent -= ShowStoryDialog;
        StoryModel.CloseDialogEvent -= CloseDialog;
        StoryModel.GetStoryDialogStatusEvent -= GetDialogPanelStatus;
    }

    /// <summary>
    /// Exactly one of the race and continue buttons is active; typeOfDialog is not read here.
    /// </summary>
    private void ShowDialog(int numberOfCurrentEnemy, string dialogText, string enemyName, bool isRace, TypeOfDialog typeOfDialog)
    {
        m_enemyName.text = enemyName;
        m_dialogText.text = dialogText;
        m_raceButton.SetActive(isRace);
        m_continueButton.SetActive(!isRace);
        // The enemy number becomes the lookup key as a string, so enemy 3 looks up "3".
        m_enemyImage.sprite = ResourcesManager.Instance.GetEnemySpriteByName(numberOfCurrentEnemy.ToString());
        m_dialogPanel.SetActive(true);
    }

    private void ShowStoryDialog(string name, string text, bool isRace)
    {
        m_enemyName.text = name;
        m_dialogText.text = text;
        m_raceButton.SetActive(isRace);
        m_continueButton.SetActive(!isRace);
        m_dialogPanel.SetActive(true);
        m_enemyImage.sprite = m_defaultCharacter;
    }

    private void CloseDialog()
    {
        m_dialogPanel.SetActive(false);
    }

    /// <summary>
    /// Uses activeInHierarchy, so the panel reads as closed when a parent is inactive, even if its
    /// own active flag is set.
    /// </summary>
    private bool GetDialogPanelStatus()
    {
        return m_dialogPanel.activeInHierarchy;
    }
}
