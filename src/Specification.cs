/*
 * Computes a yacht stat's value at any upgrade step. The start value is raised by a percentage
 * from StaticManager.COEFFICIENT_UPGRADE, indexed by yacht class and upgrade number. The current,
 * previous and next values, the next upgrade number and the fully-upgraded check all derive from
 * the stored count and StaticManager.LIMIT_OF_NUMBER_FOR_UPGRADE. The rating passes the current
 * value to StaticMethods together with the spec type's number.
 */
using System;
using UnityEngine;

[Serializable]
public class Specification
{
    private float m_startValue;

    private int m_currentNumberOfUpgrade;
    private SpecType m_type;
    private int m_yachtClassInt;

    public Specification(SpecType type, float startValue, int yachtClassInt, int currentNumberOfUpgrade = 0)
    {
        m_startValue = startValue;
        m_currentNumberOfUpgrade = currentNumberOfUpgrade;
        m_type = type;
        m_yachtClassInt = yachtClassInt;
    }

    public int CurrentNumberOfUpgrade
    {
        get { return m_currentNumberOfUpgrade; }
        set { m_currentNumberOfUpgrade = value; }
    }

    public float StartValue
    {
        get { return m_startValue; }
        set { m_startValue = value; }
    }

    public SpecType Type
    {
        get { return m_type; }
    }

    public float GetPrevValue()
    {
        // At upgrade 0 there is no earlier step, so the previous value equals the current one.
        if (m_currentNumberOfUpgrade == 0)
        {
            return GetIncreasedValueByPercent(m_startValue, StaticManager.COEFFICIENT_UPGRADE[m_yachtClassInt, m_currentNumberOfUpgrade]);
        }
        return GetIncreasedValueByPercent(m_startValue, StaticManager.COEFFICIENT_UPGRADE[m_yachtClassInt, m_currentNumberOfUpgrade-1]);
    }

    public float GetValueByNumberOfUpgrade(int numberOfUpgrade)
    {
        return GetIncreasedValueByPercent(m_startValue, StaticManager.COEFFICIENT_UPGRADE[m_yachtClassInt, numberOfUpgrade]);
    }

    public float GetCurrentValue()
    {
        return GetIncreasedValueByPercent(m_startValue, StaticManager.COEFFICIENT_UPGRADE[m_yachtClassInt, m_currentNumberOfUpgrade]);
    }

    public float GetNextValue()
    {
        if ((m_currentNumberOfUpgrade + 1) <= StaticManager.LIMIT_OF_NUMBER_FOR_UPGRADE)
        {
            return GetIncreasedValueByPercent(m_startValue, StaticManager.COEFFICIENT_UPGRADE[m_yachtClassInt, m_currentNumberOfUpgrade + 1]);
        }
        // Past the limit this returns 0 rather than the current value, so callers must read 0 as
        // "no next step".
        return 0;
    }

    public int GetRating()
    {
        // The enum's integer value selects the entry in StaticMethods' rating coefficients.
        return StaticMethods.GetRatingBySpec(GetCurrentValue(), (int)m_type);
    }

    public int GetNextNumberOfUpgrade()
    {
        if ((m_currentNumberOfUpgrade + 1) <= StaticManager.LIMIT_OF_NUMBER_FOR_UPGRADE)
        {
            return m_currentNumberOfUpgrade + 1;
        }
        return m_currentNumberOfUpgrade;
    }

    public bool IsFullyUpgraded()
    {
        // True once the count equals or exceeds the limit.
        return !((m_currentNumberOfUpgrade + 1) <= StaticManager.LIMIT_OF_NUMBER_FOR_UPGRADE);
    }

    //Specifications
    public float GetIncreasedValueByPercent(float value, float percent)
    {
        // Example: a value of 20 with a percent of 15 gives 20 + 3 = 23.
        return value + (value * percent / 100f);
    }
}
