/*
 * Shows a coloured, localized result label in one of three notification panels: before-wave,
 * after-wave or game start. GridControl calls the before and after variants for the two parts of a
 * wave. Each panel's parts are found once in Start, and SetData fills the panel before its
 * animator trigger fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class WavePartResultNotification : MonoBehaviour
{
	[SerializeField]
	private Transform m_startingGameResultNotification;

	[SerializeField]
	private Transform m_waveBeforePartResultNotification;

	[SerializeField]
	private Transform m_waveAfterPartResultNotification;

	[SerializeField]
	private Animator m_waveTextAnimator;

	[SerializeField]
	private Color[] m_notificationColors;

	private Text m_textBeforeWaveNotification;

	private Image m_backgroundBeforeWaveNotification;

	private Animator m_animatorBeforeWave;

	private Text m_textAfterWaveNotification;

	private Image m_backgroundAfterWaveNotification;

	private Animator m_animatorAfterWave;

	private Text m_textStartingGameNotification;

	private Image m_backgroundStartingGameNotification;

	private Animator m_animatorStartingGame;

	private void Start()
	{
		m_animatorBeforeWave = m_waveBeforePartResultNotification.GetComponent<Animator>();
		// Each panel keeps its Text on its first child and its Image and Animator on itself.
		m_textBeforeWaveNotification = m_waveBeforePartResultNotification.GetChild(0).GetComponent<Text>();
		m_backgroundBeforeWaveNotification = m_waveBeforePartResultNotification.GetComponent<Image>();
		m_animatorAfterWave = m_waveAfterPartResultNotification.GetComponent<Animator>();
		m_textAfterWaveNotification = m_waveAfterPartResultNotification.GetChild(0).GetComponent<Text>();
		m_backgroundAfterWaveNotification = m_waveAfterPartResultNotification.GetComponent<Image>();
		m_animatorStartingGame = m_startingGameResultNotification.GetComponent<Animator>();
		m_textStartingGameNotification = m_startingGameResultNotification.GetChild(0).GetComponent<Text>();
		m_backgroundStartingGameNotification = m_startingGameResultNotification.GetComponent<Image>();
	}

	public void ShowBeforeWaveResult(TypeOfPushNotification typeOfNotification)
	{
		SetData(typeOfNotification, m_textBeforeWaveNotification, m_backgroundBeforeWaveNotification);
		m_animatorBeforeWave.SetTrigger("Show");
		// Only the before-wave result also fires the shared wave text animation.
		m_waveTextAnimator.SetTrigger("Show");
	}

	public void ShowAfterWaveResult(TypeOfPushNotification typeOfNotification)
	{
		SetData(typeOfNotification, m_textAfterWaveNotification, m_backgroundAfterWaveNotification);
		m_animatorAfterWave.SetTrigger("Show");
	}

	public void ShowStartingGameResult(TypeOfPushNotification typeOfNotification)
	{
		SetData(typeOfNotification, m_textStartingGameNotification, m_backgroundStartingGameNotification);
		// The starting-game panel uses the ShowAndHide trigger rather than Show.
		m_animatorStartingGame.SetTrigger("ShowAndHide");
	}

	private void SetData(TypeOfPushNotification typeOfNotification, Text text, Image bg)
	{
		// The enum name serves as the localization key and the result is uppercased, so Awesome is
		// looked up under "Awesome".
		text.text = LocalizationManager.Instance.GetLocalizedValue(typeOfNotification.ToString()).ToUpper();
		// Types outside the four mapped ones keep a black background. m_notificationColors needs
		// four entries in Awesome, Early, Good, Late order.
		Color color = Color.black;
		switch (typeOfNotification)
		{
		case TypeOfPushNotification.Awesome:
			color = m_notificationColors[0];
			break;
		case TypeOfPushNotification.Early:
			color = m_notificationColors[1];
			break;
		case TypeOfPushNotification.Good:
			color = m_notificationColors[2];
			break;
		case TypeOfPushNotification.Late:
			color = m_notificationColors[3];
			break;
		}
		bg.color = color;
	}
}
