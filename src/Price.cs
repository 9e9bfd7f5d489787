/// <summary>
/// Holds a price as start amounts in soft and hard currency, together with a yacht class.
/// GetCurrentValue returns the start amount for the requested currency. GetValueOfUpgradeByNumber
/// multiplies that amount by a coefficient from StaticManager. The soft table is indexed by yacht
/// class and upgrade number, and the hard table by upgrade number alone.
/// </summary>
[System.Serializable]
public class Price
{
    private PriceType m_type;
    private int m_startValueSoftCurrency;
    private int m_startValueHardCurrency;
    private YachtClass m_yachtClass;

    public int StartValueSoftCurrency
    {
        get
        {
            return m_startValueSoftCurrency;
        }
        set { m_startValueSoftCurrency = value; }
    }

    public int StartValueHardCurrency
    {
        get
        {
            return m_startValueHardCurrency;
        }
        set { m_startValueHardCurrency = value; }
    }

    public Price(YachtClass yachtClass,PriceType priceType, int startValueSoftCurrency, int startValueHardCurrency = 0)
    {
        m_yachtClass = yachtClass;
        m_type = priceType;
        m_startValueSoftCurrency = startValueSoftCurrency;
        m_startValueHardCurrency = startValueHardCurrency;
    }

    public int GetCurrentValue(CurrencyType currencyType = CurrencyType.Soft)
    {
        return StartValue(currencyType);
    }

    public int GetValueOfUpgradeByNumber(int numberOfUpgrade, CurrencyType currencyType = CurrencyType.Soft)
    {
        if (m_type == PriceType.Customize)
        {
            return GetIncreasedValue(numberOfUpgrade, currencyType);
        }
        return GetIncreasedValue(numberOfUpgrade,currencyType);
    }

    private int GetIncreasedValueByPercent(int value, float percent)
    {
        // The product is truncated toward zero: 150 * 1.25 = 187.5 gives 187.
        return (int)(value * percent);
    }

    private int GetIncreasedValue(int number, CurrencyType type = CurrencyType.Soft)
    {
        if (type == CurrencyType.Soft)
        {
            // The class enum's integer value picks the table row, so both the class and the
            // upgrade number must lie within the table's bounds.
            return GetIncreasedValueByPercent(m_startValueSoftCurrency, StaticManager.COEFFICIENT_UPGRADE_PRICE_SOFT[(int)m_yachtClass, number]);
        }
        else
        {
            return GetIncreasedValueByPercent(m_startValueHardCurrency,StaticManager.COEFFICIENT_UPGRADE_PRICE_HARD[number]);
        }
    }

    private int StartValue(CurrencyType currencyType = CurrencyType.Soft)
    {
        // Any currency other than Soft returns the hard amount.
        if (currencyType == CurrencyType.Soft)
        {
            return m_startValueSoftCurrency;
        }
        else
        {
            return m_startValueHardCurrency;
        }
    }
}
