/*
 * Shows the player's race time and speed in km/h in two text fields while the state is Race,
 * reading both from the GameControl instance cached in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaceData : MonoBehaviour
{
    [SerializeField]
    private Text m_raceTimeText;
    [SerializeField]
    private Text m_speedOfPlayerText;

    private GameControl m_gameControl;
    private float m_timeOfRace;

    private void Start()
    {
        m_gameControl = GameControl.Instance;
    }

    private void Update()
    {
        if (m_gameControl.RaceState == RaceState.Race)
        {
            ShowTimeOfRace();
        }
    }
    private void LateUpdate()
    {
        if (m_gameControl.RaceState == RaceState.Race)
        {
            m_speedOfPlayerText.text = StaticManagerGame.GetSpeedConvertedToKilometersPerHour(m_gameControl.PlayerYacht.SpeedCurrent).ToString("0.0");
        }
    }

    #region Methods

    private void ShowTimeOfRace()
    {
        m_timeOfRace = m_gameControl.PlayerYacht.RaceTime;
        // Seconds wrap at 60 and hundredths are the remainder. For 65.437 s, sec is 5 and
        // hundredths is (int)(6543.7 % 6000) - 500 = 43, which shows as 05:43.
        int sec = (int)m_timeOfRace % 60;
        int hundredths = (int)(m_timeOfRace * 100 % 6000) - sec * 100;
        // Only seconds and hundredths are shown, so whole minutes do not appear in the text.
        m_raceTimeText.text = string.Format("{0:00}:{1:00}", sec, hundredths);
    }

    #endregion
}
