/*
 * Holds one map zone's economy state: fixed base numbers from the constructor, plus the upgrade
 * level, race count, stored production and timestamps. Level-dependent values come from
 * coefficient tables indexed by upgrade level. Production time is divided by levelCoefficients and
 * capacity is multiplied by it. Upgrade time grows linearly, and experience uses one of two step
 * tables chosen by zone number. Setting CurrentProducedValue re-evaluates the overflow flag
 * against the current level's capacity.
 */
using System;
using Syverix;
using UnityEngine;

public class MapZone
{
	public int UpgradeLevel
	{
		get{return m_upgradeLevel;}
		set{m_upgradeLevel = value;}
	}

	/// <summary>
	/// Capped at MAX_UPGRADE_LEVEL, so at level 5 it returns 5 rather than 6.
	/// </summary>
	public int NextUpgradeLevel
	{
		get
		{
			if (m_upgradeLevel < MAX_UPGRADE_LEVEL)
			{
				return m_upgradeLevel+1;
			}
			return m_upgradeLevel;
		}
	}

	public int MaxNumberOfRaces
	{
		get{return m_maxNumberOfRaces;}
	}

	public int CurrentNumberOfRaces
	{
		get{return m_currentNumberOfRaces;}
		set{m_currentNumberOfRaces = value;}
	}

	public bool Overflowed
	{
		get
		{
			return m_overflowed;
		}
	}

	public int CurrentProducedValue
	{
		get
		{
			return m_currentProducedValue;
		}
		set
		{
			m_currentProducedValue = value;
			// Overflowed changes only here or through a direct CheckOverflowed call; changing
			// UpgradeLevel does not refresh it.
			CheckOverflowed();
		}
	}

    public int ProducedValue
	{
		get
		{
			return m_producedValue;
		}
	}

	public DateTime LastProductionTime
	{
		get{return m_lastProductionTime;}
		set{m_lastProductionTime = value;}
	}

    public DateTime NewProductionTime
    {
        get { return m_newProductionTime; }
        set { m_newProductionTime = value; }
    }

	public DateTime FinishUpgradeTime
	{
		get{return m_finishUpgradeTime;}
		set{m_finishUpgradeTime = value;}
	}

	public bool UpgradeFinished
	{
		get{return m_upgradeFinished;}
		set{m_upgradeFinished = value;}
	}

	public bool UpgradeCompleted
	{
		get{return m_upgradeCompleted;}
		set{m_upgradeCompleted = value;}
	}

	public Reward SingleReward
	{
		get{return m_singleReward;}
	}

	public Reward CareerReward
	{
		get{return m_careerReward;}
	}

	public MapZone(int maxNumberOfRaces, int producedTime, int producedValue, int maxCapacityOfResources, int upgradePrice, int upgradeTime, int upgradeSkipPrice, int upgradeExperience, Reward singleReward, Reward careerReward)
	{
		m_maxNumberOfRaces = maxNumberOfRaces;
        m_producedTime = producedTime;
		m_producedValue = producedValue;
		m_maxCapacityOfResources = maxCapacityOfResources;
		m_upgradePrice = upgradePrice;
		m_upgradeTime = upgradeTime;
		m_upgradeSkipPrice = upgradeSkipPrice;
		m_upgradeExperience = upgradeExperience;
		m_singleReward = singleReward;
		m_careerReward = careerReward;
	}

	private float m_producedTime;

	private int m_maxNumberOfRaces;

    private int m_currentNumberOfRaces;

	private bool m_overflowed = false; 

	private int m_currentProducedValue;

	private int m_producedValue;

	private int m_maxCapacityOfResources;

	private DateTime m_lastProductionTime;

    private DateTime m_newProductionTime;

	private int m_upgradePrice;

	private DateTime m_finishUpgradeTime;

    private int m_upgradeTime;

    private int m_upgradeLevel;
    /// <summary>
    /// Six entries for upgrade levels 0–5; any level outside that range throws
    /// IndexOutOfRangeException in the methods that index it.
    /// </summary>
    float[] levelCoefficients = new float[]{1f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f};

    private int m_upgradeSkipPrice;

    private bool m_upgradeFinished = true;
    private bool m_upgradeCompleted = true;

    private int m_upgradeExperience;

	private Reward m_singleReward;

	private Reward m_careerReward;

	private const int MAX_UPGRADE_LEVEL = 5;

	/// <summary>
	/// Experience multipliers per level for zones numbered below 10; the table below serves all
	/// other zones.
	/// </summary>
	private int[] LEVEL_COEFFICIENTS_FOR_TENTH_UPGRADES = new int[] {0, 1, 5, 10, 15, 20};

	private int[] LEVEL_COEFFICIENTS_FOR_FIFTH_UPGRADES = new int[] {0, 1, 3, 6, 9, 12};

	public bool CheckOverflowed()
	{
		// Reaching capacity exactly also counts as overflowed.
		if (m_currentProducedValue >= GetMaxCapacity())
		{
			m_overflowed = true;
			return true;
		}
		m_overflowed = false;
		return false;
	}

	public float GetProducedTime()
	{
		// Example: a base of 60 at level 2 gives 60 / 1.2 = 50.
		return m_producedTime / levelCoefficients[m_upgradeLevel];
	}

    public float GetProducedTimeByLevelNumber(int level)
    {
		return m_producedTime / levelCoefficients[level];
    }

	public int GetMaxCapacity()
	{
		// The cast truncates: a capacity of 15 at level 1 gives 15 × 1.1 = 16.5, returned as 16.
		return (int)(m_maxCapacityOfResources * levelCoefficients[m_upgradeLevel]);
	}

    public int GetMaxCapacityByLevelNumber(int level)
    {
		return (int)(m_maxCapacityOfResources * levelCoefficients[level]);
    }

	public int GetUpgradePrice()
	{
		return m_upgradePrice;
	}

	public int GetUpgradeSkipPrice()
	{
		return m_upgradeSkipPrice;
	}

	public int GetUpgradeTime()
	{
		// Minutes are converted to seconds. An upgradeTime of 10 at level 2 gives (10 × 2 + 1) ×
		// 60 = 1260 seconds; level 0 always gives 60 seconds.
		float timeInSeconds = ((m_upgradeTime * m_upgradeLevel) + 1) * 60f;
		return (int)timeInSeconds;
	}

	public int GetUpgradeExperience(int numberOfZone)
	{
		// Starts from the table for zone 10 and above. At level 3 with base experience 100, zone
		// 12 gets 100 × 6 = 600 and zone 4 gets 100 × 10 = 1000; level 0 yields 0 for every zone.
		int coefficient = LEVEL_COEFFICIENTS_FOR_FIFTH_UPGRADES[m_upgradeLevel];
		if (numberOfZone < 10)
		{
			coefficient = LEVEL_COEFFICIENTS_FOR_TENTH_UPGRADES[m_upgradeLevel];
		}
		return m_upgradeExperience * coefficient;
	}

	public bool UpgradeLevelIncrease()
	{
		// At level 5 this returns false and leaves the level unchanged.
		if (m_upgradeLevel + 1 <= MAX_UPGRADE_LEVEL)
		{
			m_upgradeLevel++;
			return true;
		}
		return false;
	}
}
