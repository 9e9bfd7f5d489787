/*
 * Tracks the player's regenerating energy through an EnergyModel, adding one unit whenever
 * UnbiasedTime reaches the stored next-energy time. Init creates the model from the profile's
 * count and restores the next time, so it must run before Update does anything. Starting a race
 * spends one unit, while refill purchases and reaching a new level refill fully. A rewarded ad
 * raised through ShowAdsEvent adds one unit when it calls back with AddEnergy.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class EnergyController : MonoBehaviour
{
	private static EnergyController m_instance;
	private DateTime m_nextEnergyTime;
	private EnergyModel m_energyModel;

    public static event ShowAds ShowAdsEvent;
    public delegate void ShowAds(UnityAction rewardAction);

    private DateTime m_currentTime;

    public static EnergyController Instance { get { return m_instance; } }

	private void Awake()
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
		LoadOfGame.StartOfRaceEvent += StartRace;
		ProfileModel.EnergyRefillPurchaseEvent += RefillFullEnergy;
		ExperienceModel.AddNewLevelEvent += RefillFullEnergyAfterNewLevel;
	}
    private void OnDisable()
	{
		LoadOfGame.StartOfRaceEvent -= StartRace;
		ProfileModel.EnergyRefillPurchaseEvent -= RefillFullEnergy;
		ExperienceModel.AddNewLevelEvent -= RefillFullEnergyAfterNewLevel;
    }

    public void Init()
    {
        m_nextEnergyTime = ProfileController.Instance.LastEnergyTime;

        m_energyModel = new EnergyModel(ProfileController.Instance.EnergyCount);
        m_energyModel.UpdateEnergyEventAction(m_nextEnergyTime);
    }

    private void Update()
    {
        m_currentTime = UnbiasedTime.Instance.Now();
        // When several intervals have passed, only one unit is added per frame and the next time
        // moves one interval forward. The backlog is therefore caught up over consecutive frames
        // until the model is full.
        if (m_energyModel.IsFull() == false && m_currentTime.CompareTo(m_nextEnergyTime) >= 0)
        {
            // CountNextEnergyTime runs before AddEnergy, so the model receives the already
            // advanced next time.
            CountNextEnergyTime();
            AddEnergy();
        }
    }
    
    public void ShowAdsForReward()
    {
        ShowAdsEvent.Invoke(AddEnergy);
    }

	public void AddEnergy()
	{
		m_energyModel.IncreaseEnergyAction(m_nextEnergyTime, 1);
	}

	public void DecreaseEnergy()
	{
		//If players energy is full, we amend m_nextEnergyTime
		if (m_energyModel.IsFull())
		{
			// Restarting from now means the first regenerated unit comes one full interval after
			// spending from a full bar, not at a stale time from the past.
			m_nextEnergyTime = UnbiasedTime.Instance.Now();
			CountNextEnergyTime();
		}

		m_energyModel.DecreaseEnergyAction(m_nextEnergyTime, 1);
	}

	private void RefillFullEnergy()
	{
		m_energyModel.FullFillEnergyAction(m_nextEnergyTime);
	}

	private void RefillFullEnergyAfterNewLevel(int newLevel, int currencyHard)
	{
		RefillFullEnergy();
	}

	public void EnergyRefillPurchase()
	{
		int cost = StaticManager.REFILL_ENERGY_PRICE;
		m_energyModel.EnergyRefillPurchaseAction(cost);
	}
    public bool IsEnergyFull()
	{
		return m_energyModel.IsFull();
	}
	public void OpenEnergyPanel()
	{
		m_energyModel.ShowEnergyRefillAction();
	}
	public void CloseEnergyPanel()
	{
		m_energyModel.CloseEnergyRefillAction();
	}

	public int GetSecondsToFullFillEnergy()
	{
		// Uses a fixed 7 minutes per unit, separate from the StaticManager interval constants. For
		// example, a maximum of 10 with 4 left gives 6 × 420 = 2520 seconds.
		int secsOfTimeForOneEnergy = 7 * 60;
		return (m_energyModel.MaxCount-m_energyModel.CurrentCount) * secsOfTimeForOneEnergy; 
	}
	private void StartRace(RaceType raceType)
	{
		DecreaseEnergy();
	}

	/// <summary>
	/// Adds the StaticManager seconds, minutes and hours to the previous next time, so intervals
	/// chain from the schedule instead of from the current moment.
	/// </summary>
	private void CountNextEnergyTime()
	{
		m_nextEnergyTime = m_nextEnergyTime.AddSeconds(StaticManager.SECONDS_FOR_NEW_FUEL);
		m_nextEnergyTime = m_nextEnergyTime.AddMinutes(StaticManager.MINUTES_FOR_NEW_FUEL);
		m_nextEnergyTime = m_nextEnergyTime.AddHours(StaticManager.HOURS_FOR_NEW_FUEL);
	}
}
