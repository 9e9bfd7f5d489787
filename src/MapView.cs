/*
 * Builds the zone map from MapModel events. OpenMap takes the MapZone array and caches each zone's
 * UI pieces through fixed child-index paths. It then fills in the resource, race, level and
 * upgrade displays, scrolls toward the latest zone and turns on nearby map screens. While the map
 * is open, Update redraws production or upgrade countdowns every frame and passes expired timers
 * to MapController. Update also keeps only the screens around the scroll position active. Other
 * events update one zone at a time, and collecting currency spawns an icon that flies to the
 * currency display.
 */
using System;
using Syverix;
using UnityEngine;
using UnityEngine.UI;
public class MapView : MonoBehaviour {
	[SerializeField] private Transform m_ui;
	[SerializeField] private Transform m_targetOfCurrencyResult;
	[SerializeField] private GameObject m_flyingIconPrefab;
	
	/// <summary>
	/// Holds the most recently spawned flying icon; each collection overwrites it.
	/// </summary>
	private GameObject flyingIcon;

	
	[SerializeField] private GameObject m_mapPanel;
	[SerializeField] private GameObject m_backButton;
	[SerializeField] private Transform[] m_singleRaces;
	[SerializeField] private Transform[] m_careerRacesPositions;
	[SerializeField] private Transform[] m_resources;
	[SerializeField]private Transform m_clouds;
	[SerializeField] private Transform[] m_zonesUpgrade;
	[SerializeField] private RectTransform m_content;
	[SerializeField] private Text m_reputationValue;
	[SerializeField] private RectTransform m_careerIcon;


	/// <summary>
	/// Index of the map part the scroll position is in; MapUpdate compares it with the newly
	/// computed part to decide what to toggle.
	/// </summary>
	private int numberOfCurrentScreen;
	private bool m_isActiveMap;
	
	/// <summary>
	/// Width of one map part in content units, computed in SetWidthOfContent.
	/// </summary>
	private float m_sizeScreen;

	private MapZone[] m_zones;
	private Image[] m_timersProgressBar;
	private Text[] m_timersText;
	private Image[] m_resourceProgressBars;
	private Text[] m_resourceText;
	private AnimatedNumberText[] m_animatedResourceText;
	private Text[]  m_levelsText;
	private Text[] m_upgradeTimersText;
	private Text[] m_upgradePricesText;

	private int m_numberOfZones;

	private Animator[] m_currencyIconAnimators;
	private Animator[] m_addCurrencyAnimators_0;
	private Animator[] m_addCurrencyAnimators_1;
	private Text[] m_animatorCurrencyText;

	/// <summary>
	/// The content's first child holds one child per map part, indexed 0 to 6.
	/// </summary>
	private const float NUMBER_OF_MAP_PARTS = 7f;
	private const float COEFFICIENT_OF_SCREEN_WIDTH = 0.4f;

	private void OnEnable()
	{
		MapModel.OpenMapEvent += OpenMap;
		MapModel.MapCloseEvent += CloseMap;
		MapModel.InitNewTimerForZoneEvent += SetNewTimerForZone;
		MapModel.CollectCurrencyEvent += CollectCurrency;
		MapModel.ZoneUpdateEvent += ZoneUpdate;
		MapModel.StartUpgradeOfZoneEvent += StartUpgradeOfZone;
		MapModel.FinishUpgradeOfZoneEvent += FinishUpgradeOfZone;
		MapModel.CompleteUpgradeOfZoneEvent += CompleteUpgradeOfZone;
		MapModel.ReputationValueUpdateEvent += ReputationValueUpdate;

	}

	private void OnDisable()
	{
		MapModel.OpenMapEvent -= OpenMap;
		MapModel.MapCloseEvent -= CloseMap;
		MapModel.InitNewTimerForZoneEvent -= SetNewTimerForZone;
		MapModel.CollectCurrencyEvent -= CollectCurrency;
		MapModel.ZoneUpdateEvent -= ZoneUpdate;
		MapModel.StartUpgradeOfZoneEvent -= StartUpgradeOfZone;
		MapModel.FinishUpgradeOfZoneEvent -= FinishUpgradeOfZone;
		MapModel.CompleteUpgradeOfZoneEvent -= CompleteUpgradeOfZone;
		MapModel.ReputationValueUpdateEvent -= ReputationValueUpdate;
	}

	private void Awake()
	{
		// Awake runs before OnEnable, so the part width exists before any map event arrives.
		SetWidthOfContent();
	}
	
	private void Update ()
	{
		if (m_isActiveMap)
		{
			for (var i = 0; i < m_numberOfZones; i++)
			{
				// Completed zones run the production timer, and zones still upgrading run the
				// upgrade countdown. Zones whose upgrade is finished but not completed get no
				// timer update.
				if (m_zones[i].UpgradeCompleted)
				{
					TimersUpdate(i);
				}
				else if (!m_zones[i].UpgradeFinished)
				{
					TimersForUpgradeUpdate(i);
				}
			}
			MapUpdate();
		}
	}

	private void EnableMapScreens()
	{
		// Part index comes from the scroll offset. For example, an x of -2500 with parts 1000 wide
		// gives part 2, and parts 1, 2 and 3 are switched on.
		numberOfCurrentScreen = Math.Abs((int)(m_content.anchoredPosition.x / m_sizeScreen));
		m_content.GetChild(0).GetChild(numberOfCurrentScreen).gameObject.SetActive(true);
		if (numberOfCurrentScreen < NUMBER_OF_MAP_PARTS - 1)
		{
			m_content.GetChild(0).GetChild(numberOfCurrentScreen + 1).gameObject.SetActive(true);
		}
		if (numberOfCurrentScreen > 0)
		{
			m_content.GetChild(0).GetChild(numberOfCurrentScreen - 1).gameObject.SetActive(true);
		}
	}


	private void MapUpdate()
	{
		int screenNumber = 0;
		// A positive offset (dragged past the left edge) counts as part 0.
		if (m_content.anchoredPosition.x < 0)
		{
			screenNumber = Math.Abs((int)(m_content.anchoredPosition.x / m_sizeScreen));
		}
		// Part numbers at or past the last part (6) are ignored, which keeps screenNumber + 1
		// inside the seven children.
		if (numberOfCurrentScreen != screenNumber && screenNumber < NUMBER_OF_MAP_PARTS - 1)
		{
			// Moving right from part 2 to 3 hides part 1 and shows part 4. Moving left hides the
			// part after the old one and shows the new part.
			if (numberOfCurrentScreen < screenNumber)
			{
				if (numberOfCurrentScreen > 0)
				{
					m_content.GetChild(0).GetChild(numberOfCurrentScreen - 1).gameObject.SetActive(false);
				}
				m_content.GetChild(0).GetChild(screenNumber + 1).gameObject.SetActive(true);
			}
			else
			{
				if (numberOfCurrentScreen < NUMBER_OF_MAP_PARTS - 1)
				{
					m_content.GetChild(0).GetChild(numberOfCurrentScreen + 1).gameObject.SetActive(false);
				}
				m_content.GetChild(0).GetChild(screenNumber).gameObject.SetActive(true);
			}
			numberOfCurrentScreen = screenNumber;
		}
	}

	private void SetWidthOfContent()
	{
		// Screen.width cancels out, so the content is 7.4 reference widths wide on any device. One
		// part is a seventh of the content's resulting rect width.
		m_content.sizeDelta = new Vector2(Screen.width * 7.4f * (StaticManager.CANVAS_SCALER_RESOLUTION / Screen.width), 0);
		m_sizeScreen = m_content.rect.width/NUMBER_OF_MAP_PARTS;
	}

	private void ScrollMapToLastZone()
	{
		var position = 0f;
		if (m_numberOfZones > 1)
		{
			// Scrolls half a part per zone. For example, 4 zones with parts 1000 wide give 2000.
			// One zone or none stays at 0.
			position = (m_numberOfZones) * (m_sizeScreen/2);
		}
		// The clamp stops the scroll at content width minus one part, so the view does not run
		// past the right edge.
		var border = m_content.sizeDelta.x - m_sizeScreen;
		if (position > border)
		{
			position = border;
		}
		// A negative anchored x moves the content left, which reveals parts further right.
		m_content.anchoredPosition = new Vector2(-position, 0);
	}

	private void SetReferencesForZones()
	{
		// Every per-zone array is rebuilt on each OpenMap and sized to the zone count.
		var length = m_zones.Length;
		m_timersProgressBar = new Image[length];
		m_timersText = new Text[length];
		m_resourceProgressBars = new Image[length];
		m_resourceText = new Text[length];
		m_animatedResourceText = new AnimatedNumberText[length];
		m_levelsText = new Text[length];
		m_upgradeTimersText = new Text[length];
		m_upgradePricesText = new Text[length];
		m_currencyIconAnimators = new Animator[length];
		m_addCurrencyAnimators_0 = new Animator[length];
		m_addCurrencyAnimators_1 = new Animator[length];
		m_animatorCurrencyText = new Text[length];
		
		for (var i = 0; i < m_zones.Length; i++)
		{
			// These paths rely on the exact child order of each resource and upgrade object;
			// reordering those children breaks the lookups.
			m_timersProgressBar[i] = m_resources[i].GetChild(0).GetChild(0).GetChild(2).GetChild(0).GetComponent<Image>();
			m_timersText[i] = m_resources[i].GetChild(0).GetChild(0).GetChild(2).GetChild(1).GetComponent<Text>();
			m_resourceProgressBars[i] = m_resources[i].GetChild(0).GetChild(0).GetChild(3).GetChild(0).GetComponent<Image>();
			m_resourceText[i] = m_resources[i].GetChild(0).GetChild(0).GetChild(3).GetChild(1).GetChild(0).GetComponent<Text>();
			m_animatedResourceText[i] =
				m_resources[i].GetChild(0).GetChild(0).GetChild(3).GetChild(1).GetChild(0).GetComponent<AnimatedNumberText>();
			m_levelsText[i] = m_resources[i].GetChild(1).GetChild(2).GetChild(0).GetComponent<Text>();
			m_upgradeTimersText[i] = m_zonesUpgrade[i].GetChild(0).GetComponent<Text>();
			m_upgradePricesText[i] = m_zonesUpgrade[i].GetChild(1).GetChild(0).GetComponent<Text>();
			m_currencyIconAnimators[i] = m_resources[i].GetChild(0).GetChild(1).GetComponent<Animator>();
			m_addCurrencyAnimators_0[i] = m_resources[i].GetChild(0).GetChild(0).GetChild(0).GetComponent<Animator>();
			m_addCurrencyAnimators_1[i] = m_resources[i].GetChild(0).GetChild(0).GetChild(1).GetComponent<Animator>();
			m_animatorCurrencyText[i] = m_resources[i].GetChild(0).GetChild(0).GetChild(1).GetChild(1).GetComponent<Text>();

		}
	}

	private void TimersForUpgradeUpdate(int numberOfZone)
	{
		// Remaining time is measured against UnbiasedTime rather than the device clock.
		var timeSpan = m_zones[numberOfZone].FinishUpgradeTime - UnbiasedTime.Instance.Now();
		if (timeSpan.TotalSeconds >= 0)
		{
			// Total hours are cast to int, so a wait over a day reads like "27:05:09" instead of
			// wrapping.
			m_upgradeTimersText[numberOfZone].text =
				string.Format("{0:D2}:{1:D2}:{2:D2}", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
		}
		else
		{
			// After the deadline this runs on every frame until the zone reports UpgradeFinished,
			// because Update stops calling this method at that point.
			MapController.Instance.UpgradeZoneFinishByTime(numberOfZone);
		}
	}

	private void StartUpgradeOfZone(int numberOfZone, DateTime finishUpgradeTime, int reputationPrice)
	{
		// Children 0 and 1 show the countdown and the price, and child 2 is the finished state.
		// The zone's resource display is hidden while it upgrades.
		m_zonesUpgrade[numberOfZone].gameObject.SetActive(true);
		m_zonesUpgrade[numberOfZone].GetChild(0).gameObject.SetActive(true);
		m_zonesUpgrade[numberOfZone].GetChild(1).gameObject.SetActive(true);
		m_zonesUpgrade[numberOfZone].GetChild(2).gameObject.SetActive(false);
		UpgradeOfPrice(numberOfZone);
		m_resources[numberOfZone].gameObject.SetActive(false);
	}

	private void FinishUpgradeOfZone(int numberOfZone)
	{
		// Swaps the countdown and the price for the finished-state child.
		m_zonesUpgrade[numberOfZone].GetChild(0).gameObject.SetActive(false);
		m_zonesUpgrade[numberOfZone].GetChild(1).gameObject.SetActive(false);
		m_zonesUpgrade[numberOfZone].GetChild(2).gameObject.SetActive(true);
	}

	private void CompleteUpgradeOfZone(int numberOfZone, int numberOfNewLevel, int valueOfExperience)
	{
		// Refreshes the level label before the upgrade object is hidden and the resource display
		// comes back.
		SetUpgradeLevelForZone(numberOfZone);
		m_zonesUpgrade[numberOfZone].gameObject.SetActive(false);
		m_resources[numberOfZone].gameObject.SetActive(true);
	}

	private void TimersUpdate(int numberOfZone)
	{
		// A zone at capacity shows "Full" and its icon's full animation instead of a countdown.
		if (m_zones[numberOfZone].Overflowed)
		{
			m_currencyIconAnimators[numberOfZone].SetBool("IsFull", true);
			m_timersText[numberOfZone].text = "Full";
		}
		else
		{
			var timeSpan = m_zones[numberOfZone].NewProductionTime - UnbiasedTime.Instance.Now();
			if (timeSpan.TotalSeconds > 0)
			{
				m_timersText[numberOfZone].text =
					string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
				var maxTimer = m_zones[numberOfZone].GetProducedTime();
				// For example, a 600-second cycle with 150 seconds left gives 1 - 0.25 = 0.75.
				var fillAmount = 1f - (float) (timeSpan.TotalSeconds / maxTimer);
				m_timersProgressBar[numberOfZone].fillAmount = fillAmount;
			}
			else
			{
				// When time runs out, the icon and add animations play and MapController is told
				// the zone's timer has ended.
				m_currencyIconAnimators[numberOfZone].SetTrigger("Play");
				m_currencyIconAnimators[numberOfZone].SetBool("Wait", true);
				m_addCurrencyAnimators_1[numberOfZone].SetTrigger("Play");
				MapController.Instance.FinishOfZoneTimer(numberOfZone);
			}

		}
	}

	private void OpenMap(MapZone[] zones)
	{
		m_zones = zones;
		m_numberOfZones = m_zones.Length;
		// The references must be cached first, because every Set* call below writes through those
		// arrays.
		SetReferencesForZones();
		SetActiveObjectsOnMap();
		SetCareerIcon(m_numberOfZones);
		for (var i = 0; i < m_numberOfZones; i++)
		{
			SetDataForResources(i);
			SetDataForSingleRace(i);
			SetUpgradeLevelForZone(i);
			// Zones not yet upgraded show their price. Those whose upgrade already finished also
			// switch straight to the finished state.
			if (!m_zones[i].UpgradeCompleted)
			{
				UpgradeOfPrice(i);
				if (m_zones[i].UpgradeFinished)
				{
					FinishUpgradeOfZone(i);
				}
			}
		}
		ScrollMapToLastZone();
		EnableMapScreens();
		// The flag is set only after every array is filled, so Update never reads a half-built
		// map.
		m_isActiveMap = true;
		m_mapPanel.SetActive(true);
		m_backButton.SetActive(true);

	}

	private void SetDataForSingleRace(int numberOfZone)
	{
		m_singleRaces[numberOfZone].GetChild(0).GetChild(0).GetComponent<Text>().text =
			m_zones[numberOfZone].CurrentNumberOfRaces + "/" + m_zones[numberOfZone].MaxNumberOfRaces;
		// The float cast avoids integer division, so 3 of 5 races gives 0.6. A maximum of 0 gives
		// Infinity or NaN instead of throwing.
		var fillAmount = (float) m_zones[numberOfZone].CurrentNumberOfRaces / m_zones[numberOfZone].MaxNumberOfRaces;
		m_singleRaces[numberOfZone].GetChild(2).GetChild(0).GetChild(0).GetComponent<Image>().fillAmount = fillAmount;
	}

	private void SetDataForResources(int numberOfZone)
	{
		m_resourceProgressBars[numberOfZone].fillAmount =
			(float) m_zones[numberOfZone].CurrentProducedValue / m_zones[numberOfZone].GetMaxCapacity();
		m_animatedResourceText[numberOfZone].Init(m_zones[numberOfZone].CurrentProducedValue);
		m_resourceText[numberOfZone].text = m_zones[numberOfZone].CurrentProducedValue.ToString();
		m_animatorCurrencyText[numberOfZone].text = "+" + m_zones[numberOfZone].ProducedValue;
	}

	private void SetActiveObjectsOnMap()
	{
		for (var i = 0; i < m_numberOfZones; i++)
		{
			m_singleRaces[i].gameObject.SetActive(true);
			m_resources[i].gameObject.SetActive(m_zones[i].UpgradeCompleted);
			m_zonesUpgrade[i].gameObject.SetActive(!m_zones[i].UpgradeCompleted);
			// Each opened zone's cloud cover is hidden; clouds beyond the zone count are left as
			// they are.
			m_clouds.GetChild(i).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Receives the zone count and places the career icon on the next race position. A count of 15
	/// or more hides the icon instead.
	/// </summary>
	private void SetCareerIcon(int numberOfZone)
	{
		if (numberOfZone >= 15)
		{
			m_careerIcon.gameObject.SetActive(false);
			return;
		}
		m_careerIcon.SetParent(m_careerRacesPositions[numberOfZone]);
		m_careerIcon.localScale = Vector3.one;
		// Zero offsets stretch the icon to fill its new parent's anchor area.
		m_careerIcon.offsetMax = Vector3.zero;
		m_careerIcon.offsetMin = Vector3.zero;
		// The face sprite is looked up by name, and the name is the zone count.
		m_careerIcon.GetChild(1).GetChild(0).GetComponent<Image>().sprite = ResourcesManager.Instance.GetFaceSpriteByName(numberOfZone.ToString());
	}

	private void CloseMap()
	{
		m_isActiveMap = false;
		m_mapPanel.SetActive(false);
		m_backButton.SetActive(false);
	}

	private void SetNewTimerForZone(int numberOfZone)
	{
		// Animates the number up to the new produced value. The bar is set to the new fraction
		// straight away.
		m_animatedResourceText[numberOfZone].StartReachingNextValue(m_zones[numberOfZone].CurrentProducedValue, 1f);
		m_resourceProgressBars[numberOfZone].fillAmount =
			(float) m_zones[numberOfZone].CurrentProducedValue / m_zones[numberOfZone].GetMaxCapacity();
	}

	private void SetUpgradeLevelForZone(int numberOfZone)
	{
		// Levels below 5 show their number, and 5 or more shows "max" in a 28-point font.
		if (m_zones[numberOfZone].UpgradeLevel < 5)
		{
			m_levelsText[numberOfZone].text = m_zones[numberOfZone].UpgradeLevel.ToString();	
		}
		else
		{
			m_levelsText[numberOfZone].text = "max";
			m_levelsText[numberOfZone].fontSize = 28;
		}
	}

	private void UpgradeOfPrice(int numberOfZone)
	{
		m_upgradePricesText[numberOfZone].text = m_zones[numberOfZone].GetUpgradePrice().ToString();
	}

	private void ZoneUpdate(MapZone zone, int numberOfZone)
	{
		// Swaps in the new zone object, so later timer updates read its state.
		m_zones[numberOfZone] = zone;
	}

	private void CollectCurrency(int numberOfZone)
	{
		// The cached zone is zeroed here as well, so the view's next checks see an empty store at
		// once.
		m_zones[numberOfZone].CurrentProducedValue = 0;
		m_animatedResourceText[numberOfZone].StartReachingNextValue(0, 1f);
		m_resourceProgressBars[numberOfZone].fillAmount = 0;
		// Clearing "Wait" and "IsFull" returns the currency icon to its idle animation state.
		m_currencyIconAnimators[numberOfZone].SetBool("Wait",false);
		m_currencyIconAnimators[numberOfZone].SetBool("IsFull", false);
		StartFlyingIcon();
	}

	private void StartFlyingIcon()
	{
		// The icon is spawned under the UI root, and its offsets are zeroed to fill the anchor
		// area. It then flies to the target's world position.
		flyingIcon = m_flyingIconPrefab.Spawn(m_ui);
		flyingIcon.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
		flyingIcon.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
		flyingIcon.GetComponent<FlyingIconController>().StartFlying(m_targetOfCurrencyResult.position);
	}

	private void ReputationValueUpdate(int reputationValue)
	{
		m_reputationValue.text = reputationValue.ToString();
	}
}
