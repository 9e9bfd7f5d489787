/*
 * Singleton front end for the zone map that hands all map work to a MapModel built in Init from
 * the zone list and the profile's reputation currency. Opening the map first recalculates produced
 * resources and checks finished upgrades, in that order, and only then opens it. A zone upgrade is
 * started, then finished either with hard currency or by time, then completed. Reputation updates
 * from ProfileModel are forwarded to the model.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
	private static MapController m_instance;

	private MapModel m_model;

	public static MapController Instance { get { return m_instance; } }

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
	private void OnEnable()
	{
		ProfileModel.ReputationValueUpdateEvent += ReputationValueUpdate;
	}
	private void OnDisable()
	{
		ProfileModel.ReputationValueUpdateEvent -= ReputationValueUpdate;
	}
	public void Init()
	{
		// ZoneController must already hold its zones; MainController calls LoadZones earlier in
		// startup.
		m_model = new MapModel(ZoneController.Instance.GetListOfZone(), ProfileController.Instance.ReputationCurrency); 
	}

	public void SetActiveMap(bool isActive)
	{
		// Closing only calls CloseMapAction, so resources and upgrade timers are recalculated only
		// when the map opens.
		if (isActive == true)
		{
			CalculateProducedResources();
			CheckOfUpgradesFinish();
			OpenMap();
		}
		else
			m_model.CloseMapAction();
	}
	private void CalculateProducedResources()
	{
		m_model.CalculateProducedResourcesAction();
	}

	private void CheckOfUpgradesFinish()
	{
		m_model.CheckOfUpgradesFinishAction();
	}
	private void OpenMap()
	{
		m_model.OpenMapAction();
	}
	public void CollectCurrencyByNumberOfZone(int numberOfZone)
	{
		m_model.CollectCurrencyByNumberOfZoneAction(numberOfZone);
	}

	public void FinishOfZoneTimer(int numberOfZone)
	{
		m_model.FinishOfZoneTimerAction(numberOfZone);
	}

	public void ShowSingleRacePreview(int numberOfZone)
	{
		// The stage index comes from ZoneController each time rather than from the model.
		int numberOfStage = ZoneController.Instance.GetZoneStageIndex(numberOfZone);

		m_model.ShowSingleRacePreviewAction(numberOfZone, numberOfStage);
	}

    public void ShowCareerRacePreview()
    {
        int numberOfCareerEnemy = ProfileController.Instance.CareerNumberOfEnemy;
        int numberOfCareerStage = ProfileController.Instance.CareerNumberOfStage;
        int numberOfCareerZone = ProfileController.Instance.CareerNumberTotal;
        // The zone list asset is loaded from Resources on every call. CareerNumberTotal indexes
        // itemList directly, so it must be below the list's count.
        ListOfZones zoneList = Resources.Load("Data/ListOfZones") as ListOfZones;
        m_model.ShowCareerRacePreviewAction(zoneList.itemList[numberOfCareerZone].careerRaceReward, numberOfCareerEnemy, numberOfCareerStage);
    }

	public void CloseRacePreview()
	{
		m_model.CloseRacePreviewAction();
	}

	public void ShowUpgradePreview(int numberOfZone)
	{
		m_model.ShowUpgradePreviewAction(numberOfZone);
	}

	public void CloseUpgradePreview()
	{
		m_model.CloseUpgradePreviewAction();
	}

	public void UpgradeZoneStart(int numberOfZone)
	{
		m_model.UpgradeStartAction(numberOfZone);
	}
	/// <summary>
	/// Both finish paths call the same model action, and the flag tells it whether hard currency
	/// paid for the upgrade.
	/// </summary>
	public void UpgradeZoneFinishByHard(int numberOfZone)
	{
		m_model.UpgradeFinishAction(numberOfZone, true);
	}
	public void UpgradeZoneFinishByTime(int numberOfZone)
	{
		m_model.UpgradeFinishAction(numberOfZone, false);
	}

	public void UpgradeZoneComplete(int numberOfZone)
	{
		m_model.UpgradeCompleteAction(numberOfZone);
	}
	
	private void ReputationValueUpdate(int reputationValue)
	{
		m_model.ReputationValueUpdate(reputationValue);
	}
}
