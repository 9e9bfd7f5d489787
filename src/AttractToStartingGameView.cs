/*
 * Drives the tutorial overlay for the starting-game mini-game: yacht icon and good zone hints, a
 * status text in the circle, and a finish hint. Each handler switches the shared panel plus its
 * own text panel and arrow, so showing one hint does not hide another's pieces.
 * PlayerCompletedHoldYachtIconInSector is wired to two handlers, so one event updates the circle
 * text and raises the finish hint. StartingGame.FirstStartingGameFinished hides that finish hint.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttractToStartingGameView : MonoBehaviour
{
    [SerializeField]
    private GameObject m_attractToStartingGamePanel;
    
    [SerializeField]
    private GameObject m_attractToYachtIconTextPanel;
    
    [SerializeField]
    private GameObject m_attractToYachtIconArrow;
    
    [SerializeField]
    private GameObject m_attractToGoodZoneTextPanel;
    
    [SerializeField]
    private GameObject m_attractToGoodZoneArrow;
    
    [SerializeField]
    private GameObject m_attractToStartingGameFinishTextPanel;
    
    [SerializeField]
    private GameObject m_attractToStartingGameFinishArrow;
    
    [SerializeField]
    private Text m_startingGameText;

    /// <summary>
    /// Index 0 colours text equal to the localized good_starting_game value and index 1 every other
    /// text, so the array needs at least two entries.
    /// </summary>
    [SerializeField]
    private Color[] m_colorsForText;

    private void OnEnable()
    {
        TutorialControl.AttractAttentionToYachtIcon += ShowHintForYachtIcon;
        TutorialControl.AttractAttentionToGoodZone += ShowHintForGoodZone;
        TutorialControl.YachtIconEnteredGoodZone += ShowGameTutorialTextInCircle;
        TutorialControl.YachtIconExitedGoodZone += ShowGameTutorialTextInCircle;
        TutorialControl.PlayerCompletedHoldYachtIconInSector += ShowGameTutorialTextInCircle;
        TutorialControl.PlayerCompletedHoldYachtIconInSector += ShowHintForStartingGameFinish;
        StartingGame.FirstStartingGameFinished += HideHintForStartingGameFinish;
    }

    private void OnDisable()
    {
        TutorialControl.AttractAttentionToYachtIcon -= ShowHintForYachtIcon;
        TutorialControl.AttractAttentionToGoodZone -= ShowHintForGoodZone;
        TutorialControl.YachtIconEnteredGoodZone -= ShowGameTutorialTextInCircle;
        TutorialControl.YachtIconExitedGoodZone -= ShowGameTutorialTextInCircle;
        TutorialControl.PlayerCompletedHoldYachtIconInSector -= ShowGameTutorialTextInCircle;
        TutorialControl.PlayerCompletedHoldYachtIconInSector -= ShowHintForStartingGameFinish;
        StartingGame.FirstStartingGameFinished -= HideHintForStartingGameFinish;
    }

    private void ShowHintForYachtIcon(bool shouldShow, string text = "")
    {
        m_attractToStartingGamePanel.SetActive(shouldShow);
        m_attractToYachtIconTextPanel.SetActive(shouldShow);
        m_attractToYachtIconArrow.SetActive(shouldShow);
    }
    
    /// <summary>
    /// Ignores both arguments and always shows the finish hint; only HideHintForStartingGameFinish
    /// turns it off.
    /// </summary>
    private void ShowHintForStartingGameFinish(bool shouldShow, string text = "")
    {
        m_attractToStartingGamePanel.SetActive(true);
        m_attractToStartingGameFinishTextPanel.SetActive(true);
        m_attractToStartingGameFinishArrow.SetActive(true);
    }
    
    private void HideHintForStartingGameFinish(bool isTutorial)
    {
        m_attractToStartingGamePanel.SetActive(false);
        m_attractToStartingGameFinishTextPanel.SetActive(false);
        m_attractToStartingGameFinishArrow.SetActive(false);
    }
    
    private void ShowHintForGoodZone(bool shouldShow, string text = "")
    {
        m_attractToStartingGamePanel.SetActive(shouldShow);
        m_attractToGoodZoneTextPanel.SetActive(shouldShow);
        m_attractToGoodZoneArrow.SetActive(shouldShow);
    }

    private void ShowGameTutorialTextInCircle(bool shouldShow, string text = "")
    {
        // SetActive runs only when the wanted state differs from activeInHierarchy. While a parent
        // is inactive that value stays false, so each show call sets the object active again.
        if (m_startingGameText.gameObject.activeInHierarchy != shouldShow)
        {
            m_startingGameText.gameObject.SetActive(shouldShow);
        }

        m_startingGameText.text = text;
        // The colour is chosen by comparing the shown text with the current localized
        // good_starting_game value, so a caller passing exactly that string gets colour 0. text
        // must not be null, or Equals throws.
        if (text.Equals(LocalizationManager.Instance.GetLocalizedValue("good_starting_game")))
        {
            m_startingGameText.color = m_colorsForText[0];
        }
        else
        {
            m_startingGameText.color = m_colorsForText[1];
        }
    }
}
