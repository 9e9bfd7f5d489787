/*
 * Shows or hides the tutorial callout that points at the lever whenever TutorialControl raises its
 * lever event.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttractToLeverView : MonoBehaviour
{
    [SerializeField]
    private GameObject m_attractToLeverPanel;
    
    [SerializeField]
    private GameObject m_attractToLeverTextPanel;
    
    [SerializeField]
    private GameObject m_attractToLeverNPC;
    
    [SerializeField]
    private GameObject m_attractToLeverHand;
    
    [SerializeField]
    private GameObject m_attractToLeverArrow;
    
    [SerializeField]
    private Text m_leverText;
    
    /// <summary>
    /// The first call uses the arrow and every later call uses the hand. The flag flips on the
    /// first call even when shouldShow is false, so a hide-first call uses up the arrow turn.
    /// </summary>
    private bool m_isFirstShow = true;

    private void OnEnable()
    {
        TutorialControl.AttractAttentionToLever += ShowLever;
    }

    private void OnDisable()
    {
        TutorialControl.AttractAttentionToLever -= ShowLever;
    }

    private void ShowLever(bool shouldShow, string text)
    {
        m_attractToLeverPanel.SetActive(shouldShow);
        m_attractToLeverTextPanel.SetActive(shouldShow);
        m_attractToLeverNPC.SetActive(shouldShow);

        if (m_isFirstShow)
        {
            m_isFirstShow = false;
            m_attractToLeverArrow.SetActive(shouldShow);
        }
        else
        {
            // Later calls always turn the arrow off, so an arrow left on by the first show is
            // cleared when the hand takes over.
            m_attractToLeverArrow.SetActive(false);
            m_attractToLeverHand.SetActive(shouldShow);
        }
        
        m_leverText.text = text;
    }
}
