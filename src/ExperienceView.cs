/*
 * Shows the player's level, a coloured level label whose fill tracks experience progress, and a
 * level-up reward panel. All of it is driven by static ExperienceModel events, subscribed only
 * while the component is enabled. Start records the mask's starting anchorMax as the empty level.
 * InitExperience then moves the mask's top anchor between that level and 0.8. OpenPanel and
 * ClosePanel show and hide the reward panel.
 */
using UnityEngine;
using UnityEngine.UI;


public class ExperienceView : MonoBehaviour {

	[SerializeField] private GameObject m_panel;
	[SerializeField] private Text m_levelText;
	[SerializeField] private Text m_hardRewardText;
	[SerializeField] private RectTransform m_colouredLevelTextMask;	
	[SerializeField] private Text m_notFilledLevelText;
	[SerializeField] private Text m_filledLevelText;

	private float m_minMaskAnchorMaxY;
	private float m_maskAnchorMaxX;
	private float m_targetAnchorMaxY;
	/// <summary>
	/// Top anchor of the mask when progress is full; the mask fill runs from the anchor read in
	/// Start up to this value.
	/// </summary>
	private float m_maxMaskAnchorMaxY = 0.8f;
	
	

	private void OnEnable()
	{
		ExperienceModel.InitExperienceEvent += InitExperience;
		ExperienceModel.AddNewLevelEvent += OpenPanel;
		ExperienceModel.CloseLevelPanelEvent += ClosePanel;
		
	}

	private void OnDisable()
	{
		ExperienceModel.InitExperienceEvent -= InitExperience;
		ExperienceModel.AddNewLevelEvent -= OpenPanel;
		ExperienceModel.CloseLevelPanelEvent -= ClosePanel;
	}

	void Start ()
	{
		// OnEnable subscribes before Start runs, so an InitExperience raised in between would use
		// a minimum of 0.
		m_minMaskAnchorMaxY = m_colouredLevelTextMask.anchorMax.y;
		m_maskAnchorMaxX = m_colouredLevelTextMask.anchorMax.x;
		m_targetAnchorMaxY = m_minMaskAnchorMaxY;
	}

	private void InitExperience(int level, float percentCountOfExperienceForNextLevel)
	{
		SetLevelText(level);
		// The fraction is not clamped. For example, with a minimum of 0.2 and a fraction of 0.5,
		// the result is 0.2 + 0.6 × 0.5 = 0.5; a fraction above 1 pushes past 0.8.
		m_targetAnchorMaxY = m_minMaskAnchorMaxY + (m_maxMaskAnchorMaxY - m_minMaskAnchorMaxY)*percentCountOfExperienceForNextLevel;
		m_colouredLevelTextMask.anchorMax = new Vector2(1f, m_targetAnchorMaxY );
	}

	private void OpenPanel(int newLevel, int currencyHard)
	{
		SetLevelText(newLevel);
		// "N0" gives group separators and no decimals in the current culture, for example 12500
		// becomes "12,500" under en-US.
		m_hardRewardText.text = currencyHard.ToString("N0"); 
		m_panel.SetActive(true);

	}

	private void SetLevelText(int lvl)
	{
		string textForLevel = "LEVEL " + lvl.ToString();
		m_notFilledLevelText.text = textForLevel;
		m_filledLevelText.text = textForLevel;
		m_levelText.text = textForLevel;
	}

	private void ClosePanel()
	{
		m_panel.SetActive(false);
	}
}
