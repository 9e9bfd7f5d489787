/*
 * Shows or hides the tutorial callout that points at the wave indicator, in response to two
 * TutorialControl events. Both handlers switch the shared panel, text panel and NPC together and
 * overwrite the text. They differ only in which arrow they switch, so the other handler's arrow
 * stays in whatever state it was last left.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttractToIndicatorView : MonoBehaviour
{
    [SerializeField]
    private GameObject m_attractToIndicatorPanel;
    
    [SerializeField]
    private GameObject m_attractToFirstWaveArrow;
    
    [SerializeField]
    private GameObject m_attractToCurrentStateArrow;

    [SerializeField]
    private GameObject m_indicatorTextPanel;

    [SerializeField]
    private GameObject m_npc;
    
    [SerializeField]
    private Text m_indicatorText;
    
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means a disabled view gets no hints, and the
    /// static events keep no reference to it once it is disabled.
    /// </summary>
    private void OnEnable()
    {
        TutorialControl.AttractAttentionToWaveIndicator += ShowHintForFirstWave;
        TutorialControl.AttractAttentionToCurrentIndicatorState += ShowHintForCurrentState;
    }

    private void OnDisable()
    {
        TutorialControl.AttractAttentionToWaveIndicator -= ShowHintForFirstWave;
        TutorialControl.AttractAttentionToCurrentIndicatorState -= ShowHintForCurrentState;
    }

    private void ShowHintForFirstWave(bool shouldShow, string text)
    {
        m_attractToIndicatorPanel.SetActive(shouldShow);
        m_attractToFirstWaveArrow.SetActive(shouldShow);
        m_indicatorTextPanel.SetActive(shouldShow);
        m_npc.SetActive(shouldShow);
        m_indicatorText.text = text;
    }
    
    private void ShowHintForCurrentState(bool shouldShow, string text)
    {
        m_attractToIndicatorPanel.SetActive(shouldShow);
        m_attractToCurrentStateArrow.SetActive(shouldShow);
        m_indicatorTextPanel.SetActive(shouldShow);
        m_npc.SetActive(shouldShow);
        m_indicatorText.text = text;
    }
}
