/*
 * Keeps the player's persistent profile: currencies, owned yachts with their spec upgrade levels,
 * career progress, energy, tutorial and story state, and parallel per-zone lists indexed by zone
 * number. Save copies every field into a ProfileStruct and hands it to DataControl. Load reads it
 * back and falls back to ResetProfile on any exception. Many mutating methods save at once, but
 * the per-zone setters, the race counter, hints and RemoveAllYachts leave saving to a later call.
 * Purchases go through RemoveCurrency, which deducts only when the balance covers the price.
 * Several events are invoked without a null check, so they need subscribers.
 */
using System;
using System.Collections.Generic;

public class ProfileModel
{
	//========= EVENTS CALLBACKS =========

	public delegate void ProfileCurrentYachtChanged(int yachtId);
	/// <summary>
	/// Raised with the new id by SetActiveYacht and, after a purchase, by OpenYachtById.
	/// </summary>
	public static event ProfileCurrentYachtChanged CurrentYachtChangedEvent;

	public delegate void ProfileYacht(int yachtId);
	public static event ProfileYacht YachtPurchaseEvent;

	public delegate void ProfileUpgrade(int specNumber, int nextNumberOfUpgrade, int price);
	public static event ProfileUpgrade UpgradePurchaseEvent;

	public delegate void ProfileEnergyRefill();
	public static event ProfileEnergyRefill EnergyRefillPurchaseEvent;

	public delegate void ProfileCurrency(int currencySoft, int currencyHard);
	public static event ProfileCurrency CurrencyChangedEvent;

	public delegate void ProfileWarnings();
	public static event ProfileWarnings NotEnoughCurrencyEvent;
	public static event ProfileWarnings NotEnoughCurrencyCareerEvent;
	public static event ProfileWarnings NotEnoughEnergyEvent;

    public delegate void ReputationValueUpdateDelegate(int reputationValue);
    public static event ReputationValueUpdateDelegate ReputationValueUpdateEvent;


    //========= NON-SERIALIZE VARIABLES =========

    private Dictionary<int, YachtSpecification> m_yachtsList;
	/// <summary>
	/// A yacht counts as owned when its id is a key here, as IsOpenedYachtById checks. The value
	/// holds one upgrade level per SpecType.
	/// </summary>
	public Dictionary<int, YachtSpecification> YachtsList{ get { return m_yachtsList; } }

	//========= SERIALIZE VARIABLES =========

	private int m_softCurrency;
	public int SoftCurrency{ get { return m_softCurrency; } }

	private int m_hardCurrency;
	public int HardCurrency{ get { return m_hardCurrency; } }

	private int m_reputationCurrency;
	/// <summary>
	/// Reputation is spent by UpgradeStart and raised by AddReputationValue; SetDefaultProfile
	/// starts it at 2.
	/// </summary>
	public int ReputationCurrency{ get { return m_reputationCurrency; } }
	
	private int m_currentYachtId;
	public int CurrentYachtId{ get { return m_currentYachtId; } set { m_currentYachtId = value; } }

	private int m_experience;
	public int Experience{ get { return m_experience; } }

	public int m_currentLevel;
	public int CurrentLevel{ get { return m_currentLevel; } }

	//--- Energy ---

	private int m_energyCount;
	public int EnergyCount{ get { return m_energyCount; } }

	private DateTime m_lastEnergyTime;
	public DateTime LastEnergyTime{ get { return m_lastEnergyTime; } }


	//--- Career ---

	private int m_careerNumberOfStage;
	/// <summary>
	/// The stage advances only inside CompleteRaceCareer, where it stops at 4.
	/// </summary>
	public int CareerNumberOfStage{ get { return m_careerNumberOfStage; } set { m_careerNumberOfStage = value; } }
	private int m_careerNumberOfEnemy;
	public int CareerNumberOfEnemy{ get { return m_careerNumberOfEnemy; } set { m_careerNumberOfEnemy = value; } }
	private int m_careerNumberTotal;
	public int CareerNumberTotal{ get { return m_careerNumberTotal; } }

    private int m_isShowResultCareerDialog;
    public int IsShowResultCareerDialog { get { return m_isShowResultCareerDialog; } set { m_isShowResultCareerDialog = value; } }


    //--- Tutorial ---

    public bool m_rateAppStatus;
	public bool RateAppStatus{ get { return m_rateAppStatus; } }

	int m_storyIndex;
	public int StoryIndex{ get { return m_storyIndex; } }

	//--- Profile Map Zones ---

	public List<DateTime> 	m_lastProductionTimesForEachZone;
	/// <summary>
	/// These lists run in parallel: index n in each describes zone n. InitNewZone grows all of them
	/// together, and Load replaces them with the stored lists.
	/// </summary>
	public List<int> 		m_producedResourcesForEachZone;
	public List<int> 		m_singleRaceProgressForEachZone;
	public List<int> 		m_levelsForEachZone;
	public List<bool> 		m_upgradeFinishedForEachZone;
	public List<bool> 		m_upgradeCompletedForEachZone;
	public List<DateTime> 	m_finishUpgradeTimesForEachZone;

	public List<DateTime> LastProductionTimesForEachZone{ get { return m_lastProductionTimesForEachZone; } }
	public List<int> ProducedResourcesForEachZone{ get { return m_producedResourcesForEachZone; } }
	public List<int> SingleRaceProgress{ get { return m_singleRaceProgressForEachZone; } }
	public List<int> LevelsForEachZone{ get { return m_levelsForEachZone; } }
	/// <summary>
	/// Setters replace the whole list, so a replacement must keep the same zone order and length as
	/// the other lists.
	/// </summary>
	public List<DateTime> FinishUpgradeTimesForEachZone{ get { return m_finishUpgradeTimesForEachZone; } set { m_finishUpgradeTimesForEachZone = value; } }
	public List<bool> UpgradeFinishedForEachZone{ get { return m_upgradeFinishedForEachZone; } set { m_upgradeFinishedForEachZone = value; } }
	public List<bool> UpgradeCompletedForEachZone{ get { return m_upgradeCompletedForEachZone; } set { m_upgradeCompletedForEachZone = value; } }
	
	/// <summary>
	/// AddCompletedHint keeps each hint index at most once.
	/// </summary>
	public List<int> m_completedHints;
	public List<int> CompletedHints{ get { return m_completedHints; } }

	public bool m_tutorialCompleted;
	public bool TutorialCompleted{ get { return m_tutorialCompleted; } set{ m_tutorialCompleted = value; } }
	

	//=================================================

	private string m_fileNameOfPlayerInfo;


	//==========================================
	// CONSTRUCTOR
	//===========================================

	public ProfileModel(string fileName = "playerInfo.dat")
	{
		// Every list starts empty, so zone indices are valid only after Load or InitNewZone.
		// Currency and counters stay at their int defaults until Load or SetDefaultProfile.
		SetFileNameOfPlayerInfo(fileName);
		m_yachtsList = new Dictionary<int, YachtSpecification>();

		m_lastProductionTimesForEachZone = new List<DateTime>();
		m_producedResourcesForEachZone 	= new List<int>();
		m_singleRaceProgressForEachZone 	= new List<int>();
		m_levelsForEachZone 				= new List<int>();
		m_upgradeFinishedForEachZone 		= new List<bool>();
		m_upgradeCompletedForEachZone 		= new List<bool>();
		m_finishUpgradeTimesForEachZone 	= new List<DateTime>();

		m_completedHints 					= new List<int>();

	}

	//=================================================
	// SAVE
	//=================================================

	public void Save()
	{
		// ProfileStruct is a struct filled field by field. The lists and the dictionary go in by
		// reference, so what is written is the live data at this moment.
		ProfileStruct profileStruct;
		profileStruct.softCurrency 		= m_softCurrency;
		profileStruct.hardCurrency 		= m_hardCurrency;
        profileStruct.reputationCurrency = m_reputationCurrency;
		profileStruct.currentYachtId 	= m_currentYachtId;
		profileStruct.careerNumberOfEnemy 	= m_careerNumberOfEnemy;
		profileStruct.careerNumberOfStage 	= m_careerNumberOfStage;
		profileStruct.careerNumberTotal 	= m_careerNumberTotal;
        profileStruct.isShowResultCareerDialog = m_isShowResultCareerDialog;

        profileStruct.experience 		= m_experience;
		profileStruct.currentLevel 		= m_currentLevel;

		profileStruct.energyCount 		= m_energyCount;
		profileStruct.lastEnergyTime 	= m_lastEnergyTime;

		profileStruct.yachtsList 		= m_yachtsList;
		profileStruct.rateAppStatus 	= m_rateAppStatus;
		profileStruct.storyIndex 		= m_storyIndex;

		profileStruct.lastProductionTimesForEachZone 	= m_lastProductionTimesForEachZone;
		profileStruct.producedResourcesForEachZone 		= m_producedResourcesForEachZone;
		profileStruct.singleRaceProgressForEachZone 	= m_singleRaceProgressForEachZone;
		profileStruct.levelsForEachZone 				= m_levelsForEachZone;
		profileStruct.upgradeFinishedForEachZone 		= m_upgradeFinishedForEachZone;
		profileStruct.upgradeCompletedForEachZone 		= m_upgradeCompletedForEachZone;
		profileStruct.finishUpgradeTimesForEachZone 	= m_finishUpgradeTimesForEachZone;
		profileStruct.completedHints 					= m_completedHints;

		profileStruct.tutorialCompleted 				= m_tutorialCompleted;

		DataControl.SaveToFile(profileStruct, m_fileNameOfPlayerInfo);
	}

	//=================================================
	// LOAD
	//=================================================

	public void Load()
	{
		try
		{
			// The cast throws when the stored object is null or not a ProfileStruct, and the catch
			// below handles that like a failed read.
			ProfileStruct profileStruct = (ProfileStruct)DataControl.LoadFromFile(m_fileNameOfPlayerInfo);

			m_softCurrency = 			profileStruct.softCurrency;
			m_hardCurrency = 			profileStruct.hardCurrency;
            m_reputationCurrency =      profileStruct.reputationCurrency;
			m_currentYachtId = 			profileStruct.currentYachtId;
			// The loaded dictionary and lists replace the constructor's empty ones outright.
			m_yachtsList =                 profileStruct.yachtsList;

			m_careerNumberOfEnemy	= 		profileStruct.careerNumberOfEnemy;
			m_careerNumberOfStage	=		profileStruct.careerNumberOfStage;
			m_careerNumberTotal		= 		profileStruct.careerNumberTotal;
            m_isShowResultCareerDialog  = profileStruct.isShowResultCareerDialog;

            m_lastEnergyTime = 			profileStruct.lastEnergyTime;
			m_energyCount = 			profileStruct.energyCount;

			m_experience = 				profileStruct.experience;
			m_currentLevel = 			profileStruct.currentLevel;

			m_rateAppStatus = 			profileStruct.rateAppStatus;
			m_storyIndex = 				profileStruct.storyIndex;

			m_lastProductionTimesForEachZone = 	profileStruct.lastProductionTimesForEachZone;
			m_producedResourcesForEachZone = 	profileStruct.producedResourcesForEachZone;
			m_singleRaceProgressForEachZone = 	profileStruct.singleRaceProgressForEachZone;
			m_levelsForEachZone = 				profileStruct.levelsForEachZone;
			m_upgradeFinishedForEachZone = 		profileStruct.upgradeFinishedForEachZone;
			m_upgradeCompletedForEachZone = 	profileStruct.upgradeCompletedForEachZone;
			m_finishUpgradeTimesForEachZone = 	profileStruct.finishUpgradeTimesForEachZone;
			m_completedHints = 					profileStruct.completedHints;

			m_tutorialCompleted = 				profileStruct.tutorialCompleted;

			// The currency view is refreshed only after every field has been assigned.
			UpdateCurrencyView();

        }
        catch
		{
			// When the read or cast fails, nothing has been assigned. SetDefaultProfile leaves the
			// yachts, zone lists and hints alone, so they keep their constructor-created empty
			// values.
			UnityEngine.Debug.Log("Load Profile Exception handeled! Profile reset!");
			// ResetProfile writes the defaults and keeps them without reading the file back.
			ResetProfile();
		}
	}

	public void SetProductionTimesByNumber(int numberOfZone, DateTime time)
	{
        // The index must already exist; List throws ArgumentOutOfRangeException otherwise. Nothing
        // is saved here.
        m_lastProductionTimesForEachZone[numberOfZone] = time;
    }

    public void SetProductionTimes( List<DateTime> times)
    {
        // Stores the caller's list itself rather than a copy, so later changes by the caller show
        // up here.
        m_lastProductionTimesForEachZone = times;
    }

    public void AddProducedResources(int numberOfZone, int value)
	{
		// Adds without any capacity cap and without saving.
		m_producedResourcesForEachZone[numberOfZone] += value;
	}

	public void SetProducedResources(int numberOfZone, int value)
	{
		m_producedResourcesForEachZone[numberOfZone] = value;
	}

	/// <summary>
	/// Each list gets its default at the same index, so the lists stay aligned: produced 0,
	/// progress 0, level 0, both upgrade flags true (no upgrade running) and a DateTime.MinValue
	/// finish time. An index inside the list shifts later zones up by one.
	/// </summary>
	public void InitNewZone(int numberOfZone, DateTime lastProductionTime)
	{
		m_lastProductionTimesForEachZone.Insert(numberOfZone, lastProductionTime);
		m_producedResourcesForEachZone.Insert(numberOfZone, 0);
		m_singleRaceProgressForEachZone.Insert(numberOfZone, 0);
		m_levelsForEachZone.Insert(numberOfZone, 0);
		m_upgradeFinishedForEachZone.Insert(numberOfZone, true);
		m_upgradeCompletedForEachZone.Insert(numberOfZone, true);
		m_finishUpgradeTimesForEachZone.Insert(numberOfZone, default(DateTime));
	}
	
	public void UpgradeStart(int numberOfZone, DateTime finishUpgradeTime, int reputationPrice)
	{
		// The flags are saved first; RemoveReputationCurrency then subtracts the price with no
		// balance check, saves again and raises the reputation event.
		FinishUpgradeTimesForEachZone[numberOfZone] = finishUpgradeTime;
		UpgradeFinishedForEachZone[numberOfZone] = false;
		UpgradeCompletedForEachZone[numberOfZone] = false;

		Save();
        RemoveReputationCurrency(reputationPrice);
	}

	public void UpgradeFinish(int numberOfZone)
	{
		UpgradeFinishedForEachZone[numberOfZone] = true;
		Save();
	}

	public void UpgradeComplete(int numberOfZone, int numberOfNewLevel, int valueOfExperience)
	{
		// 'Вытаскиваем' для карты пристани
		UpgradeFinishedForEachZone[numberOfZone] = true;
		// SetUpgradeLevel does not save, so the Save below persists the flags and the level
		// together.
		UpgradeCompletedForEachZone[numberOfZone] = true;

        SetUpgradeLevel(numberOfZone, numberOfNewLevel);
        
        Save();
	}

	public void SetUpgradeLevel(int numberOfZone, int level)
	{
		m_levelsForEachZone[numberOfZone] = level;
	}

	//=================================================
	// Collect Currency By Number Of Zone
	//=================================================

	public void CollectCurrencyByNumberOfZone(int numberOfZone)
	{
		// The stored amount goes to soft currency, since AddCurrency defaults to Soft. AddCurrency
		// saves and raises CurrencyChangedEvent before the zone is cleared, and the second Save
		// then stores the zero.
		AddCurrency(m_producedResourcesForEachZone[numberOfZone]);
		m_producedResourcesForEachZone[numberOfZone] = 0;

		Save();
	}

	public void CompleteSingleRace(int numberOfZone)
	{
		// Not saved here; the count persists on the next Save.
		m_singleRaceProgressForEachZone[numberOfZone]++;
	}

	//=================================================
	// Reset Data
	//=================================================

	public void ResetData()
	{
		// Only the file is affected; the in-memory fields keep their values.
		DataControl.ResetDataFromFile(m_fileNameOfPlayerInfo);
	}

	//=================================================
	// SET FILE NAME 
	//=================================================

	public void SetFileNameOfPlayerInfo(string name)
	{
		m_fileNameOfPlayerInfo = name;
	}

	//=================================================
	// Yacht Purchase
	//=================================================

	public void YachtPurchaseById(int yachtId, int price, CurrencyType currencyType)
	{
		// RemoveCurrency deducts only on success. On failure nothing changes and
		// NotEnoughCurrencyEvent is raised. yachtId must not be owned already, because
		// OpenYachtById uses Dictionary.Add.
		if(RemoveCurrency(price, currencyType))
		{
			OpenYachtById(yachtId);
		}
		else
		{
			// если денег не хватило срабатывает соответствующий метод
			NotEnoughCurrencyEvent();
		}
    }

	//=================================================
	// Upgrade Purchase
	//=================================================

	public void UpgradePurchaseById(int price, CurrencyType currencyType, int specNumber, int numberOfUpgrade)
	{
		if(RemoveCurrency(price, currencyType))
		{
			// The upgrade always applies to the current yacht, and m_currentYachtId must be a key
			// in the yacht list.
			SetUpgradeOfSpecificationByYachtId(m_currentYachtId, specNumber, numberOfUpgrade, price);
		}
		else
		{
			NotEnoughCurrencyEvent();
		}
    }

	//=================================================
	// ENERGY
	//=================================================

	public void EnergyRefillPurchase(int price, CurrencyType currencyType)
	{
		if(RemoveCurrency(price, currencyType))
		{
			// Only the event is raised; m_energyCount is changed elsewhere, for example through
			// SetEnergy.
			EnergyRefillPurchaseEvent();
		}
		else
		{
			NotEnoughCurrencyEvent();
		}
    }

	//=================================================
	// Open and select yacht by it's id
	//=================================================

	private void OpenYachtById(int yachtId, bool gameStarted = false)
	{
		// One slot per SpecType value, each an upgrade level that starts at 0.
		int[] array = new int[Enum.GetValues(typeof(SpecType)).Length];

		for (int i = 0; i < array.Length; i++)
		{
			foreach (SpecType enumeration in Enum.GetValues(typeof(SpecType)))
			{
				array[i] = 0;
			}
		}
        
		YachtSpecification yachtSpecification;
		yachtSpecification.specificationList = array;
		// YachtSpecification is a struct holding a reference to the array, so later writes to
		// specificationList elements reach the stored entry.
		m_yachtsList.Add(yachtId, yachtSpecification);
		m_currentYachtId = yachtId;

        // The profile is saved before listeners are notified, so they see the state that is on
        // disk.
        Save();

        if (YachtPurchaseEvent != null)
		{
			YachtPurchaseEvent(yachtId);
		}
		
		// The current-yacht event is skipped when gameStarted is true.
		if(!gameStarted && CurrentYachtChangedEvent != null)
		{
			CurrentYachtChangedEvent(yachtId);
		}
	}

	//============================================
	// RESET PROFILE
	//============================================

	public void ResetProfile()
	{
		// Defaults are applied, written to disk and then shown, in that order.
		SetDefaultProfile();
		Save();
		UpdateCurrencyView();
	}

	public void RemoveAllYachts()
	{
		UnityEngine.Debug.Log("REMOVE!!!");
		// Clears in memory only; the next Save persists an empty yacht list.
		m_yachtsList.Clear();
	}

	//============================================
	// ADD REMOVE CLEAR CURRENCY 
	//============================================
	/// <summary>
	/// Adds the currency.
	/// </summary>
	/// <param name="value">pass positive value!</param>
	public void AddCurrency(int value, CurrencyType currencyType = CurrencyType.Soft, bool updateCurrencyView = true)
	{
		// Any value other than Soft goes to hard currency.
		if ((int)currencyType == (int)CurrencyType.Soft)
		{
			m_softCurrency += value;
		}
		else
		{
			m_hardCurrency += value;
		}

		Save();

		if (updateCurrencyView)
		{
			// AddNewLevel passes false to skip this event.
			CurrencyChangedEvent(m_softCurrency, m_hardCurrency);
		}
	}

    public void AddReputationValue(int value)
    {
        // Any signed value is accepted, and the result is saved before listeners are told.
        m_reputationCurrency += value;

        Save();

        if (ReputationValueUpdateEvent != null)
            ReputationValueUpdateEvent.Invoke(m_reputationCurrency);
    }

    private void RemoveReputationCurrency(int value)
    {
        m_reputationCurrency -= value;

        Save();

        if (ReputationValueUpdateEvent != null)
            ReputationValueUpdateEvent.Invoke(m_reputationCurrency);
    }

    /// <summary>
    /// Обновляет отображение количества валюты на панели магазина.
    /// </summary>
    public void UpdateCurrencyView()
	{
		// Unlike AddCurrency and RemoveCurrency, this checks for subscribers first.
		if (CurrencyChangedEvent != null)
		{
			CurrencyChangedEvent(m_softCurrency, m_hardCurrency);
		}
	}

	public bool RemoveCurrency(int value, CurrencyType currencyType = CurrencyType.Soft)
	{

		if ((int)currencyType == (int)CurrencyType.Soft)
		{
			// A balance equal to the price is enough. For example, soft 100 with price 100 leaves
			// 0 and returns true, while price 101 returns false with no change, no save and no
			// event.
			if (value <= m_softCurrency)
			{
				m_softCurrency -= value;

				Save();
				CurrencyChangedEvent(m_softCurrency, m_hardCurrency);

				return true;
			}
		}
		else
		{
			if (value <= m_hardCurrency)
			{
				m_hardCurrency -= value;

				Save();
				CurrencyChangedEvent(m_softCurrency, m_hardCurrency);

				return true;
			}
		}

		return false;
	}

	public void ClearAllCurrency()
	{
		// Reputation is not affected.
		m_softCurrency = 0;
		m_hardCurrency = 0;

		Save();
		CurrencyChangedEvent(m_softCurrency, m_hardCurrency);

	}

	//============================================
	// SELECT CURRENT YACHT
	//============================================

	public void SetActiveYacht(int yachtId)
	{
		// Ownership is not checked; the id is stored, saved and broadcast as given.
		m_currentYachtId = yachtId;
		Save();
		CurrentYachtChangedEvent(yachtId);
	}

	//============================================
	// SPECIFICATIONS SET/GET
	//============================================

	public void SetUpgradeOfSpecificationByYachtId(int yachtId, int specNumber, int numberOfUpgrade, int price)
	{
		// The indexer throws KeyNotFoundException for an unowned id. It returns a copy of the
		// struct, but specificationList refers to the same array, so the write reaches the stored
		// data.
		m_yachtsList[yachtId].specificationList[specNumber] = numberOfUpgrade;
		Save();
		if (UpgradePurchaseEvent != null)
		{
			UpgradePurchaseEvent(specNumber, numberOfUpgrade, price);
		}
	}

	//============================================
	// СОХРАНЕНИЕ КАРЬЕРНОГО ПРОГРЕССА
	//============================================

	public void CompleteRaceCareer()
	{
		// Each win advances the enemy and the total. When the enemy count reaches the stage's
		// enemy count, it resets to 0 and the stage rises, up to 4. For example, at stage 2 with 3
		// enemies, a win at enemy 2 gives enemy 0 at stage 3; at stage 4 the enemy resets but the
		// stage stays 4.
		m_careerNumberOfEnemy += 1;
		m_careerNumberTotal += 1;
		if (m_careerNumberOfEnemy >= YachtController.Instance.GetEnemyCountByStageNumber(m_careerNumberOfStage))
		{
			m_careerNumberOfEnemy = 0;

			if (m_careerNumberOfStage < 4)
			{
				m_careerNumberOfStage += 1;
			}
		}

		Save();
	}

	//============================================
	// ENERGY
	//============================================

	public void SetEnergy(DateTime lastTime, int count)
	{
		m_lastEnergyTime = lastTime;
		m_energyCount = count;
		Save();
	}

	public bool EnoughEnergy(int count = 1)
	{
		// For example, 0 energy with the default count of 1 raises NotEnoughEnergyEvent and
		// returns false. The energy is not spent here.
		if (m_energyCount < count)
		{
			NotEnoughEnergyEvent();
			return false;
		}
		else
		{
			return true;
		}
	}

	public bool EnoughCurrency(int value, CurrencyType currencyType)
	{
		bool enough;

		// Only the balance is compared and nothing is deducted; a balance equal to the value
		// counts as enough.
		if (currencyType == CurrencyType.Soft)
			enough = m_softCurrency >= value ? true : false;
		else
			enough = m_hardCurrency >= value ? true : false;

		if (!enough)
		{
			// The career warning event is raised here, not the purchase path's
			// NotEnoughCurrencyEvent.
			NotEnoughCurrencyCareerEvent();
		}

		return enough;
	}
	//============================================
	// EXPERIENCE
	//============================================

	public void AddExperience(int experience)
	{
		m_experience += experience;
		Save();
	}

	//============================================
	// LEVELS
	//============================================

	public void AddNewLevel(int newLevel, int currencyHard)
	{
		m_currentLevel = newLevel;
		// The hard currency is added without a currency-view event, and AddCurrency already saves.
		AddCurrency(currencyHard, CurrencyType.Hard, false);
		Save();
	}

	//============================================
	// CHECKS METHODS
	//============================================

	/// <summary>
	/// Determines if yacht opened by the specified yacht id.
	/// </summary>
	/// <returns><c>true</c> if opened yacht by id; otherwise, <c>false</c>.</returns>
	/// <param name="yachtId">Yacht identifier.</param>
	public bool IsOpenedYachtById(int yachtId)
	{
		if (m_yachtsList.ContainsKey(yachtId))
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public void SetRateAppStatus()
	{
		m_rateAppStatus = true;
		Save();
	}

    //============================================
    // STORY
    //============================================

    public void SetStoryIndex(int storyIndex)
    {
        m_storyIndex = storyIndex;
        Save();
    }

    //============================================
    // HINTS
    //============================================

    public void AddCompletedHint(int hintIndex)
    {
        // A duplicate index is ignored, and nothing is saved here.
        if(!m_completedHints.Contains(hintIndex))
            m_completedHints.Add(hintIndex);
    }

    //============================================
	// DEFAULT PROFILE
	//============================================

	public void SetDefaultProfile()
	{
		// Only scalar fields are reset, and nothing is saved here. The yachts, zone lists, hints
		// and m_isShowResultCareerDialog are left as they are, and ResetProfile saves afterwards.
		m_softCurrency = StaticManager.DEFAULT_SOFT_CURRENCY_COUNT;
		m_hardCurrency = StaticManager.DEFAULT_HARD_CURRENCY_COUNT;
        m_reputationCurrency = 2;
		m_currentYachtId = StaticManager.DEFAULT_YACHT_ID;
		m_currentLevel = StaticManager.START_LEVEL;

		m_lastEnergyTime = default(DateTime);
		m_energyCount = StaticManager.DEFAULT_ENERGY_CAPACITY;
		m_experience = StaticManager.START_EXPERIENCE;
		m_rateAppStatus = false;

		m_careerNumberOfEnemy = 0;
		m_careerNumberOfStage = 0;
		m_careerNumberTotal = 0;

		m_storyIndex = 0;

		m_tutorialCompleted = false;
		
	}
}
