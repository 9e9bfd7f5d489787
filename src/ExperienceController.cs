/*
 * Singleton that owns an ExperienceModel built from the profile's level and experience, and turns
 * completed zone upgrades and yacht upgrade purchases into experience. Init creates the model,
 * initializes its display and checks for a level-up straight away. The handlers subscribed in
 * OnEnable call the model, so Init must run before those events fire.
 */
using UnityEngine;

public class ExperienceController : MonoBehaviour
{
	private static ExperienceController m_instance;
	private ExperienceModel m_model;

	public static ExperienceController Instance { get { return m_instance; } }

	private void OnEnable()
	{
		MapModel.CompleteUpgradeOfZoneEvent += CompleteUpgradeOfZone;
		ProfileModel.UpgradePurchaseEvent += YachtUpgrade;
	}
	private void OnDisable()
	{
		MapModel.CompleteUpgradeOfZoneEvent -= CompleteUpgradeOfZone;
		ProfileModel.UpgradePurchaseEvent -= YachtUpgrade;
	}

	public void Awake()
	{
		if (m_instance != null)
		{
			Debug.LogError("Dublication of Singleton");
			Destroy(gameObject);
		}
		else
			m_instance = this;
	}
    public void Init()
    {
        int currentLevel = ProfileController.Instance.CurrentLevel;
        int xp = ProfileController.Instance.Experience;

        m_model = new ExperienceModel(xp, currentLevel);

        m_model.InitExperienceAction();
        m_model.CheckNewLevelAction();
    }
	public void AddExperience(int value)
	{
		m_model.AddExperience(value);
	}
	public void CloseLevelPanel()
	{
		m_model.ClosePanelAction();
	}

	private void CompleteUpgradeOfZone(int numberOfZone, int numberOfNewLevel, int valueOfExperience)
	{
		m_model.AddExperience(valueOfExperience);
	}

	private void YachtUpgrade(int specNumber, int nextNumberOfUpgrade, int price)
	{
		// Experience is a tenth of the price using integer division, so a price of 250 yields 25
		// and any price under 10 yields 0.
		int experienceValue = price/10;
		AddExperience(experienceValue);
	}
}
