/*
 * Shows the pump jet panel when the race starts, unless the tutorial is not completed. After
 * OnActive raises the static PumpJetUsed event, Update drains a circular fill image and then hides
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PumpJet : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private GameObject m_pumpJetPanel;
    [SerializeField]
    private Image m_pumpJetCircle;

    private bool m_isActive;
    #endregion


    #region Events

    public delegate void PumpJetDelegate();

    public static event PumpJetDelegate PumpJetUsed;

    #endregion

    #region MonoBehaviour

    private void OnEnable()
    {
        GameControl.StartRaceEvent += SetPumpJetButtonActive;
    }
    private void OnDisable()
    {
        GameControl.StartRaceEvent -= SetPumpJetButtonActive;
    }
    private void Update()
    {
        if (m_isActive)
        {
            if (m_pumpJetCircle.fillAmount > 0)
            {
                // A fill of 1 empties in PUMP_JET_DURATION seconds. With a duration of 5, each
                // second removes 0.2.
                m_pumpJetCircle.fillAmount -= Time.deltaTime * 1 / StaticManagerGame.PUMP_JET_DURATION;
            }
            else
            {
                m_pumpJetPanel.SetActive(false);
            }
        }
    }
    #endregion

    #region Methods

    public void OnActive()
    {
        // PumpJetUsed is raised with no null check, so it needs a subscriber when the button is
        // used.
        PumpJetUsed();
        m_isActive = true;
    }
    /// <summary>
    /// Both event arguments are ignored, and only the saved tutorial status decides whether the
    /// panel appears.
    /// </summary>
    private void SetPumpJetButtonActive(bool isTutorial, TypeOfPushNotification typeOfStart)
    {
        if (DataOfGame.Instance.TutorialStatus != TutorialStatus.NotCompleted)
            m_pumpJetPanel.SetActive(true);
    }

    #endregion
}
