/*
 * Shows or hides the pump-jet tutorial hint whenever TutorialControl raises
 * AttractAttentionToPumpJet. It listens only while the component is enabled, so a disabled view
 * ignores the event.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttractToPumpJetView : MonoBehaviour
{
    [SerializeField]
    private GameObject m_pumpJetPanel;
    [SerializeField]
    private GameObject m_attractToPumpJetPanel;
    [SerializeField]
    private GameObject m_attractToPumpJet;
    [SerializeField]
    private Text m_attractToPumpJetText;

    private void OnEnable()
    {
        TutorialControl.AttractAttentionToPumpJet += ShowHintForPumpJet;
    }

    private void OnDisable()
    {
        TutorialControl.AttractAttentionToPumpJet -= ShowHintForPumpJet;
    }

    private void ShowHintForPumpJet(bool shouldShow, string text)
    {
        // The pump-jet panel may be left unassigned; the other three references are used without a
        // check and must be set.
        if (m_pumpJetPanel != null)
        {
            m_pumpJetPanel.SetActive(shouldShow);
        }

        m_attractToPumpJetPanel.SetActive(shouldShow);
        m_attractToPumpJet.SetActive(shouldShow);
        // The text is assigned even when hiding.
        m_attractToPumpJetText.text = text;
    }
}
