/*
 * Holds the map's zones and a cached reputation value, and turns each button press or timer tick
 * into changes on the MapZone objects plus static event broadcasts. Most public Action methods
 * look up the zone by index, update its timing and flags, persist what matters through
 * ProfileController, and then raise ZoneUpdateEvent or a more specific event for the view. All
 * times come from UnbiasedTime.Instance.Now(). CalculateProducedResourcesAction chains the three
 * helpers at the end: it counts whole production cycles, turns them into currency, and moves each
 * LastProductionTime forward by those cycles. Events are raised with Invoke and no null check, so
 * each one needs a subscriber before its method runs.
 */
using System;

public class MapModel
{
	//---->> EVENTS DELEGATES >>----

	public delegate void OpenMapDelegate(MapZone[] listOfZones);
	public static event OpenMapDelegate OpenMapEvent;

	public delegate void FinishOfZoneTimerDelegate(int numberOfZone, DateTime currentTime);
	public static event FinishOfZoneTimerDelegate FinishOfZoneTimerEvent;

	public delegate void InitNewTimerForZoneDelegate(int numberOfZone);
	public static event InitNewTimerForZoneDelegate InitNewTimerForZoneEvent;

	public delegate void CollectCurrencyDelegate(int numberOfZone);
	public static event CollectCurrencyDelegate CollectCurrencyEvent;

	public delegate void MapCloseDelegate();
	public static event MapCloseDelegate MapCloseEvent;

	public delegate void ShowSingleRacePreviewDelegate(Syverix.Reward reward,
                                                    int numberOfStage,
                                                    int currentRaceNumber,
                                                    int maxRaceNumber,
                                                    int numberOfZone);
	public static event ShowSingleRacePreviewDelegate ShowSingleRacePreviewEvent;

    public delegate void ShowCareerRacePreviewDelegate(Syverix.Reward reward, int numberOfEnemy, int numberOfStage);
    public static event ShowCareerRacePreviewDelegate ShowCareerRacePreviewEvent;

    public delegate void ShowUpgradePreviewDelegate(int numberOfZone,
                                                    int priceUpgrade,
                                                    bool interactable,
                                                    int currentLevel,
                                                    int nextLevel,
                                                    int currentMaxCapacity,
                                                    int nextMaxCapacity,
                                                    float currentProducedTime,
                                                    float nextProducedTime);
	public static event ShowUpgradePreviewDelegate ShowUpgradePreviewEvent;

	public delegate void CloseRacePreviewDelegate();
	public static event CloseRacePreviewDelegate CloseRacePreviewEvent;

	public delegate void CloseUpgradePreviewDelegate();
	public static event CloseUpgradePreviewDelegate CloseUpgradePreviewEvent;

	public delegate void ZoneUpdateDelegate(MapZone zone, int numberOfZone);
	public static event ZoneUpdateDelegate ZoneUpdateEvent;

	public delegate void ZoneUpgradeStartDelegate(int numberOfZone, DateTime finishUpgradeTime, int reputationPrice);
	public static event ZoneUpgradeStartDelegate StartUpgradeOfZoneEvent;

	public delegate void ZoneUpgradeFinishDelegate(int numberOfZone);
	public static event ZoneUpgradeFinishDelegate FinishUpgradeOfZoneEvent;

	public delegate void ZoneUpgradeCompleteDelegate(int numberOfZone, int numberOfNewLevel, int valueOfExperience);
	public static event ZoneUpgradeCompleteDelegate CompleteUpgradeOfZoneEvent;

    public delegate void ReputationValueUpdateDelegate(int reputationValue);
	public static event ReputationValueUpdateDelegate ReputationValueUpdateEvent;

	//------<<

	private MapZone[] m_listOfZones;
	/// <summary>
	/// Used only to decide whether the upgrade preview is interactable. It changes only through the
	/// constructor and ReputationValueUpdate; UpgradeStartAction does not lower it.
	/// </summary>
	private int m_reputationValue;


	//==========================================

	public MapModel(MapZone[] listOfZones, int reputationValue)
	{
		// The array reference is stored, so the zones changed here are the same MapZone objects
		// the caller holds.
		m_listOfZones = listOfZones;
		m_reputationValue = reputationValue;
	}


	//==========================================

	public void OpenMapAction()
	{
		for (int i = 0; i < m_listOfZones.Length; i++)
        {
			// Rebuilds each zone's next deadline as last production plus one period before the map
			// opens. For example, last production at 12:00:00 with a 60 s period gives 12:01:00.
			m_listOfZones[i].NewProductionTime = m_listOfZones[i].LastProductionTime.AddSeconds(m_listOfZones[i].GetProducedTime());
        }
        
		// Reputation is raised before OpenMapEvent, so listeners already have the value when they
		// build the map from the zones.
		ReputationValueUpdateEvent.Invoke(m_reputationValue);
		OpenMapEvent.Invoke(m_listOfZones);
	}

	public void CloseMapAction()
	{
		MapCloseEvent.Invoke();
	}

	public void CheckOfUpgradesFinishAction()
	{
		for (int i=0; i<m_listOfZones.Length; i++)
		{
			// Zones already marked finished are skipped. Setting the flag below means an expired
			// upgrade raises FinishUpgradeOfZoneEvent only once, however often this is polled.
			if (m_listOfZones[i].UpgradeFinished)
                continue;

            // A zero or negative remaining time means the finish moment has been reached or
            // passed.
            double remainTime = (m_listOfZones[i].FinishUpgradeTime - UnbiasedTime.Instance.Now()).TotalSeconds;
            if (remainTime <= 0d)
			{
				m_listOfZones[i].UpgradeFinished = true;
				FinishUpgradeOfZoneEvent.Invoke(i);
			}
		}
	}
    
	public void CalculateProducedResourcesAction()
	{
		// One timestamp is taken for all zones, so every zone is measured against the same
		// instant.
		DateTime time = UnbiasedTime.Instance.Now();
		int[] listOfCycles = GetCountOfProductionCyclesForEachZone(time);
		int[] currencyAmounts = GetCurrencyAmountAfterDowntimeForEachZone(listOfCycles);

		RefillProducedResources(currencyAmounts);
		// Besides returning the new times, this call writes them back into the zones. It must run
		// after the currency step, because that step also relies on the old times.
		DateTime[] lastProductionTimes = UpdateLastProductionTimes(listOfCycles);
		// The list is filled in zone order; Insert at index i on a list of length i appends.
		System.Collections.Generic.List<DateTime> newTimeList = new System.Collections.Generic.List<DateTime>();
		for (int i = 0; i < lastProductionTimes.Length; i++)
		{
			newTimeList.Insert(i, lastProductionTimes[i]);
		}

		// The profile's whole list is replaced with this one and then saved, so its order must
		// match the zone indices.
		ProfileController.Instance.SetProductionTimes(newTimeList);
		ProfileController.Instance.Save();
	}
    
	/// <summary>
	/// Shows the upgrade preview action.
	/// Вызывается при нажатии кнопки улучшения
	/// </summary>
	/// <param name="numberOfZone">Number of zone.</param>
	public void ShowUpgradePreviewAction(int numberOfZone)
	{
		// Nothing is shown when NextUpgradeLevel equals UpgradeLevel.
		if(m_listOfZones[numberOfZone].NextUpgradeLevel != m_listOfZones[numberOfZone].UpgradeLevel)
		{
			bool interactable = true;
			// The button stays active when the price equals the cached reputation and is disabled
			// only when the price is strictly higher.
			if (m_listOfZones[numberOfZone].GetUpgradePrice() > m_reputationValue)
			{
				interactable = false;
			}

			ShowUpgradePreviewEvent.Invoke(numberOfZone,
                                            m_listOfZones[numberOfZone].GetUpgradePrice(),
                                            interactable,
                                                    m_listOfZones[numberOfZone].UpgradeLevel,
                                                    m_listOfZones[numberOfZone].NextUpgradeLevel,
                                                    m_listOfZones[numberOfZone].GetMaxCapacity(),
                                                    m_listOfZones[numberOfZone].GetMaxCapacityByLevelNumber(m_listOfZones[numberOfZone].NextUpgradeLevel),
                                                    m_listOfZones[numberOfZone].GetProducedTime(),
                                                    m_listOfZones[numberOfZone].GetProducedTimeByLevelNumber(m_listOfZones[numberOfZone].NextUpgradeLevel));
		}
	}

	public void CloseUpgradePreviewAction()
	{
		CloseUpgradePreviewEvent.Invoke();
	}

	/// <summary>
	/// Upgrades start action.
	/// Вызывается при нажатии кнопки Клик по улучшению в окне предпросмотра
	/// </summary>
	/// <param name="numberOfZone">Number of zone.</param>
	public void UpgradeStartAction(int numberOfZone)
	{
		// вычисляем время, когда улучшение будет завершено
		DateTime finishUpgradeTime = UnbiasedTime.Instance.Now().AddSeconds(m_listOfZones[numberOfZone].GetUpgradeTime());
		
		// The finish time is stored, and both flags are cleared. CheckOfUpgradesFinishAction then
		// watches this zone, and GetCountOfProductionCyclesForEachZone counts no cycles for it
		// until the upgrade is completed.
		m_listOfZones[numberOfZone].FinishUpgradeTime = finishUpgradeTime;
		m_listOfZones[numberOfZone].UpgradeFinished = false;
		m_listOfZones[numberOfZone].UpgradeCompleted = false;
        
        // The reputation price is passed on to listeners; this class does not subtract it from
        // m_reputationValue.
        StartUpgradeOfZoneEvent.Invoke(numberOfZone, finishUpgradeTime, m_listOfZones[numberOfZone].GetUpgradePrice());
	}
    
	/// <summary>
	/// Upgrades the finish action.
	/// Вызывается при нажатии кнопки, чтобы закончить улучшение досрочно
	/// </summary>
	/// <param name="numberOfZone">Number of zone.</param>
	public void UpgradeFinishAction(int numberOfZone, bool skipped)
	{
		// Only a skip costs hard currency. When the balance check fails, the method returns before
		// any flag or event changes; a non-skipped finish costs nothing.
		if (skipped)
		{
			if(ProfileController.Instance.EnoughCurrency(m_listOfZones[numberOfZone].GetUpgradeSkipPrice(), CurrencyType.Hard))
			{
				ProfileController.Instance.RemoveCurrency(m_listOfZones[numberOfZone].GetUpgradeSkipPrice(), CurrencyType.Hard);
			}
			else
			{
				return;
			}
		}

		m_listOfZones[numberOfZone].UpgradeFinished = true;
        FinishUpgradeOfZoneEvent.Invoke(numberOfZone);

        ZoneUpdateEvent.Invoke(m_listOfZones[numberOfZone], numberOfZone);
	}

	/// <summary>
	/// Upgrades complete action.
	/// Вызывается когда улучшение завершено (при нажатии кнопки Забрать опыт)
	/// </summary>
	/// <param name="numberOfZone">Number of zone.</param>
	public void UpgradeCompleteAction(int numberOfZone)
	{
		// Both flags are set before the level increase is attempted, so they stay set even when
		// UpgradeLevelIncrease returns false and no event is raised.
		m_listOfZones[numberOfZone].UpgradeFinished = true;
		m_listOfZones[numberOfZone].UpgradeCompleted = true;

		if (m_listOfZones[numberOfZone].UpgradeLevelIncrease())
		{
			// Production restarts from the moment of completion, so time spent upgrading yields no
			// cycles.
			m_listOfZones[numberOfZone].LastProductionTime = UnbiasedTime.Instance.Now();
			// The next deadline and the full flag follow the new level's time and capacity.
			m_listOfZones[numberOfZone].NewProductionTime = m_listOfZones[numberOfZone].LastProductionTime.AddSeconds(m_listOfZones[numberOfZone].GetProducedTime());
			m_listOfZones[numberOfZone].CheckOverflowed();
            // Listeners receive the level after the increase and the experience that the zone
            // reports for its index.
            CompleteUpgradeOfZoneEvent.Invoke(numberOfZone,
                                       m_listOfZones[numberOfZone].UpgradeLevel,
                                       m_listOfZones[numberOfZone].GetUpgradeExperience(numberOfZone));

            ZoneUpdateEvent.Invoke(m_listOfZones[numberOfZone], numberOfZone);
        }
	}

	/// <summary>
	/// Finishs the of zone timer action.
	/// Вызывается когда таймер на зоне сработал
	/// </summary>
	/// <param name="numberOfZone">Number of zone.</param>
	public void FinishOfZoneTimerAction(int numberOfZone)
	{
		// The profile gets one batch and a new last-production time and is saved before the
		// in-memory zone is updated to match.
		ProfileController.Instance.AddProducedResources(numberOfZone, m_listOfZones[numberOfZone].ProducedValue);
		DateTime currentTime = UnbiasedTime.Instance.Now();
		ProfileController.Instance.SetProductionTimesByNumber(numberOfZone, currentTime);
		ProfileController.Instance.Save();

		m_listOfZones[numberOfZone].CurrentProducedValue += m_listOfZones[numberOfZone].ProducedValue;
		m_listOfZones[numberOfZone].LastProductionTime = currentTime;

		// A new deadline is set only when the zone is not full. While full, NewProductionTime
		// keeps its old value until a collect restarts it.
		if (!m_listOfZones[numberOfZone].CheckOverflowed())
		{
			m_listOfZones[numberOfZone].NewProductionTime = currentTime.AddSeconds(m_listOfZones[numberOfZone].GetProducedTime());
		}

        ZoneUpdateEvent.Invoke(m_listOfZones[numberOfZone], numberOfZone);
        // The view is refreshed before a new timer is requested, so the timer starts from the
        // updated zone state.
        InitNewTimerForZoneEvent.Invoke(numberOfZone);
	}

	/// <summary>
	/// Collects the currency by number of zone action.
	/// Вызывается при нажатии кнопки Клик по доходу
	/// </summary>
	/// <param name="numberOfZone">Number of zone.</param>
	public void CollectCurrencyByNumberOfZoneAction(int numberOfZone)
	{
		DateTime currentTime = UnbiasedTime.Instance.Now();
        
		// The overflow check runs while CurrentProducedValue is still at its old amount. A zone
		// that was full and had stopped gets a fresh deadline counted from now.
		if (m_listOfZones[numberOfZone].CheckOverflowed())
		{
			m_listOfZones[numberOfZone].NewProductionTime = currentTime.AddSeconds(m_listOfZones[numberOfZone].GetProducedTime());
		}
		// Only the model's stored amount is cleared here; this method does not change the
		// profile's stored produced amount.
		m_listOfZones[numberOfZone].CurrentProducedValue = 0;
		// The last-production time is saved to the profile right away, so offline cycles are
		// counted from the collect moment.
		ProfileController.Instance.SetProductionTimesByNumber(numberOfZone, currentTime);
		ProfileController.Instance.Save();

		m_listOfZones[numberOfZone].LastProductionTime = currentTime;
        ZoneUpdateEvent.Invoke(m_listOfZones[numberOfZone], numberOfZone);
        CollectCurrencyEvent.Invoke(numberOfZone);
	}

	/// <summary>
	/// Shows the single race preview action.
	/// Вызывается при нажатии кнопки Одиночная Гонка
	/// </summary>
	/// <param name="numberOfZone">Number of selected zone.</param>
	/// <param name="numberOfStage">Number of stage.</param>
	public void ShowSingleRacePreviewAction(int numberOfZone, int numberOfStage)
	{
		// Passes the zone's single-race reward and its current and maximum race counters along
		// with the stage and zone.
		ShowSingleRacePreviewEvent.Invoke(m_listOfZones[numberOfZone].SingleReward,
                                           numberOfStage,
                                           m_listOfZones[numberOfZone].CurrentNumberOfRaces,
                                           m_listOfZones[numberOfZone].MaxNumberOfRaces,
                                           numberOfZone);
	}
    
    public void ShowCareerRacePreviewAction(Syverix.Reward careerReward, int numberOfEnemy, int numberOfStage)
    {
        ShowCareerRacePreviewEvent.Invoke(careerReward, numberOfEnemy, numberOfStage);
    }
    
	public void CloseRacePreviewAction()
	{
		CloseRacePreviewEvent.Invoke();
	}

    public void ReputationValueUpdate(int reputationValue)
    {
        // Refreshes the cache that ShowUpgradePreviewAction compares prices against.
        m_reputationValue = reputationValue;
        ReputationValueUpdateEvent.Invoke(m_reputationValue);
    }

    //==========================================
    
	private void RefillProducedResources(int[] currencyAmounts)
	{
		// The loop walks currencyAmounts, so that array must not be longer than the zone array.
		for (int i = 0; i < currencyAmounts.Length; i++)
		{
			int value = m_listOfZones[i].CurrentProducedValue + currencyAmounts[i];
			// The sum is clamped to the zone's capacity. For example, 40 stored plus 30 produced
			// with a capacity of 50 stores 50.
			if (value >= m_listOfZones[i].GetMaxCapacity())
			{
				value = m_listOfZones[i].GetMaxCapacity();
			}

			// The profile and the zone receive the same clamped value, so the two stay in step.
			ProfileController.Instance.SetProducedResources(i, value);
			m_listOfZones[i].CurrentProducedValue = value;
		}
	}

	public int[] GetCountOfProductionCyclesForEachZone(DateTime currentTime)
	{
		int[] listOfCycles = new int[m_listOfZones.Length];
		for (int i = 0; i < m_listOfZones.Length; i++)
		{
			// Zones whose upgrade has not been completed get zero cycles, so nothing accrues
			// during an upgrade.
			if (m_listOfZones[i].UpgradeCompleted)
			{
				TimeSpan dateDiff = currentTime - m_listOfZones[i].LastProductionTime;
				// The division is truncated to whole cycles. For example, 250 s elapsed with a 60
				// s period gives 4 cycles. A last time in the future gives zero or a negative
				// count, which the next two methods ignore.
				listOfCycles[i] = (int)(dateDiff.TotalSeconds / m_listOfZones[i].GetProducedTime());
			}
			else
			{
				listOfCycles[i] = 0;
			}
		}
		return listOfCycles;
	}

	public int[] GetCurrencyAmountAfterDowntimeForEachZone(int[] countOfProductionCycles)
	{
		int[] currencyAmounts = new int[countOfProductionCycles.Length];
		for (int i = 0; i < countOfProductionCycles.Length; i++)
		{
			if (countOfProductionCycles[i] > 0)
			{
				// For example, ProducedValue 5 over 4 cycles gives 20. Entries with no cycles stay
				// at the int default of 0.
				currencyAmounts[i] = m_listOfZones[i].ProducedValue * countOfProductionCycles[i];
			}
		}
		return currencyAmounts;
	}

	public DateTime[] UpdateLastProductionTimes(int[] countOfProductionCycles)
	{
		DateTime[] lastProductionTimes = new DateTime[countOfProductionCycles.Length];
		for (int i = 0; i < countOfProductionCycles.Length; i++)
		{
			if (countOfProductionCycles[i] > 0)
			{
				// Time moves forward only by whole cycles. For example, 12:00:00 plus 4 × 60 s
				// gives 12:04:00 when the clock reads 12:04:10, so the extra 10 s count toward the
				// next cycle.
				lastProductionTimes[i] = m_listOfZones[i].LastProductionTime.AddSeconds(countOfProductionCycles[i] * m_listOfZones[i].GetProducedTime());
			}
			else
			{
				lastProductionTimes[i] = m_listOfZones[i].LastProductionTime;
			}
			// The new time is written back into the zone here as well as returned.
			m_listOfZones[i].LastProductionTime = lastProductionTimes[i];
		}

		return lastProductionTimes;
	}
}
