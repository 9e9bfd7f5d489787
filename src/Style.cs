/*
 * Computes the style stat at each upgrade step. The integer start value is raised by a percentage
 * from StaticManager.COEFFICIENT_STYLE_UPGRADE, indexed only by upgrade number. Upgrades are
 * capped at STYLE_LIMIT, and previous, current and next values plus the fully-upgraded check
 * derive from the stored count.
 */
using UnityEngine;
using System;

[Serializable]
public class Style
{
    private int m_startValue;

    private int m_currentNumberOfUpgrade;

    public Style(int startValue = 0, int currentNumberOfUpgrade = 0)
    {
        m_startValue = startValue;
        m_currentNumberOfUpgrade = currentNumberOfUpgrade;
    }
    
    
    public int CurrentNumberOfUpgrade
    {
        get { return m_currentNumberOfUpgrade; }
        set { m_currentNumberOfUpgrade = value; }
    }

    public int StartValue
    {
        get { return m_startValue; }
        set { m_startValue = value; }
    }
    
    /// <summary>
    /// Upgrade counts run 0–3, and GetNextValue and GetCurrentValue index up to 3, so the
    /// coefficient array needs at least four entries.
    /// </summary>
    private static int STYLE_LIMIT = 3;

    //Styles
    public float GetPrevValue()
    {
        if (m_currentNumberOfUpgrade == 0)
        {
            // At 0 there is no earlier step, so the previous value equals the current one.
            return GetIncreasedValueByPercent(m_startValue, StaticManager.COEFFICIENT_STYLE_UPGRADE[m_currentNumberOfUpgrade]);
        }
        return GetIncreasedValueByPercent(m_startValue, StaticManager.COEFFICIENT_STYLE_UPGRADE[m_currentNumberOfUpgrade - 1]);
    }

    public float GetCurrentValue()
    {
        return GetIncreasedValueByPercent(m_startValue, StaticManager.COEFFICIENT_STYLE_UPGRADE[m_currentNumberOfUpgrade]);
    }

    public float GetNextValue()
    {
        if ((m_currentNumberOfUpgrade + 1) <= STYLE_LIMIT)
        {
            return GetIncreasedValueByPercent(m_startValue, StaticManager.COEFFICIENT_STYLE_UPGRADE[m_currentNumberOfUpgrade + 1]);
        }
        // At the limit this returns 0, not the current value.
        return 0;
    }

    public int GetNextNumberOfUpgrade()
    {
        if (m_currentNumberOfUpgrade < STYLE_LIMIT)
        {
            return m_currentNumberOfUpgrade + 1;
        }
        return m_currentNumberOfUpgrade;
    }

    public bool IsFullyUpgraded()
    {
        // True once the count reaches 3.
        return !(m_currentNumberOfUpgrade < STYLE_LIMIT);
    }

    private float GetIncreasedValueByPercent(float value, float percent)
    {
        // The integer start value is promoted to float, so 10 with 25 percent gives 12.5.
        return value + (value * percent / 100f);
    }
}
