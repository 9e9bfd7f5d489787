/*
 * Tracks an energy counter capped at a fixed maximum and reports every change through static
 * events. The public Increase, Decrease and FullFill helpers only compute a new count; the
 * matching Action methods store that count and then broadcast it with the caller's next refill
 * time. The refill panel methods just raise show, close and purchase events.
 */
using System;

[Serializable]
public class EnergyModel 
{
    public delegate void EnergyDelegate(DateTime nextEnergyTime, int currentCount);
    public static event EnergyDelegate UpdateEnergyEvent;

    public delegate void EnergyRefillDelegate(bool isFullEnergy);
    public static event EnergyRefillDelegate ShowEnergyRefillEvent;

    public delegate void CloseEnergyRefillDelegate();
    public static event CloseEnergyRefillDelegate CloseEnergyRefillEvent;

    public delegate void EnergyRefillPurchaseDelegate(int price, CurrencyType currencyType);
    public static event EnergyRefillPurchaseDelegate EnergyRefillPurchaseEvent;

    int m_currentCount;

    int m_maxCount;

    public int CurrentCount
    {
        get { return m_currentCount; }
    }

    public int MaxCount
    {
        get{ return m_maxCount; }
    }

    /// <summary>
    /// Max is always the default capacity, and omitting currentCount starts the counter full.
    /// </summary>
    public EnergyModel(int currentCount = StaticManager.DEFAULT_ENERGY_CAPACITY)
    {
        m_maxCount = StaticManager.DEFAULT_ENERGY_CAPACITY;
        m_currentCount = currentCount;
    }

    public void IncreaseEnergyAction(DateTime nextEnergyTime, int amount = 1)
    {
        m_currentCount = IncreaseEnergy(amount);
        
        UpdateEnergyEvent(nextEnergyTime, m_currentCount);
    }

    public void DecreaseEnergyAction(DateTime nextEnergyTime, int amount = 1)
    {
        m_currentCount = DecreaseEnergy(amount);

        UpdateEnergyEvent(nextEnergyTime, m_currentCount);
    }

    public void FullFillEnergyAction(DateTime nextEnergyTime)
    {
        m_currentCount = FullFillEnergy();

        UpdateEnergyEvent(nextEnergyTime, m_currentCount);
    }

    public void EnergyRefillPurchaseAction(int price)
    {
        // A full counter raises no purchase event, so no hard currency is asked for.
        if (IsFull())
            return;
		
        EnergyRefillPurchaseEvent(price, CurrencyType.Hard);
    }

    public void ShowEnergyRefillAction()
    {
        ShowEnergyRefillEvent(m_currentCount == m_maxCount);
    }

    public void CloseEnergyRefillAction()
    {
        CloseEnergyRefillEvent();
    }

    public void UpdateEnergyEventAction(DateTime nextEnergyTime)
    {
        UpdateEnergyEvent(nextEnergyTime, m_currentCount);
    }

    public int IncreaseEnergy(int amount = 1)
    {
        // Clamped at the maximum: with 3 of 5 and amount 4, 7 is not below 5, so 5 is returned.
        if (m_currentCount + amount < m_maxCount)
            return m_currentCount + amount;
        return m_maxCount;
    }

    public int DecreaseEnergy(int amount = 1)
    {
        // Floored at zero: with 2 and amount 3 the result is 0.
        if (m_currentCount >= amount)
            return m_currentCount - amount;
        return 0;
    }

    public int FullFillEnergy()
    {
        return m_maxCount;
    }

    public bool IsFull()
    {
        return m_currentCount == m_maxCount; 
    }
}
