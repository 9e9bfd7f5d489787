/*
 * Tracks one yacht and the specification selected for upgrading, and raises static events for the
 * upgrade view. Construction and UpdateCurrentYacht copy the player's upgrade counts into the
 * yacht's specifications. A purchase takes the next upgrade number of the selected specification
 * and prices it through that specification's Price entry. It then passes price, currency,
 * specification and upgrade number to UpgradePurchaseEvent.
 */
using UnityEngine;

public class UpgradeModel
{
    public delegate void InitAction(Yacht yacht);
    public static event InitAction UpgradeInitEvent;

    public delegate void UpdateAction(Yacht yacht, int specId);
    public static event UpdateAction ShowSpecEvent;

    public delegate void DefaultAction(int defaultSpecId);
    public static event DefaultAction ShowDefaultSpecEvent;

    public delegate void PurchaseAction(int price, CurrencyType currencyType, int specNumber, int numberOfUpgrade);
    public static event PurchaseAction UpgradePurchaseEvent;

    public delegate void StyleAction();
    public static event StyleAction ShowStyleEvent;

    public static int DEFAULT_SPEC_ID = 0;

    private Yacht m_yacht;
    private int m_currentSpecId;

    public Yacht Yacht
    {
        get
        {
            return m_yacht;
        }
    }

    public int CurrentSpecId
    {
        get
        {
            return m_currentSpecId;
        }
    }

    public UpgradeModel(Yacht yacht, YachtSpecification yachtPlayerSpecs)
    {
        UpdateCurrentYacht(yacht, yachtPlayerSpecs);
    }

    public void UpgradeInitEventAction(Yacht yacht)
    {
        UpgradeInitEvent(yacht);
    }

    public void ShowSpecByIdAction(int specId)
    {
        // The id is stored before the event is raised, so handlers reading CurrentSpecId see the
        // new selection.
        ShowSpecById(specId);
        ShowSpecEvent(m_yacht, specId);
    }

    public void ShowDefaultSpecAction()
    {
        ShowSpecByIdAction(DEFAULT_SPEC_ID);
    }

    public void ShowStyleAction()
    {
        ShowStyleEvent();
    }

    public void UpgradePurchaseAction(CurrencyType currencyType)
    {
        // For example, a specification with 2 upgrades gives 3. Its soft price is the start value
        // times the coefficient for the yacht's class and upgrade 3.
        int nextNumberOfUpgrade = GetNextUpgradeNumberOfCurrentYacht();
        int price = GetUpgradePriceOfCurrentYacht(nextNumberOfUpgrade, currencyType);
        UpgradePurchaseEvent(price, currencyType, m_currentSpecId, nextNumberOfUpgrade);
    }

    public int ShowSpecById(int specId)
    {
        m_currentSpecId = specId;
        
        return m_currentSpecId;
    }

    public Yacht UpdateCurrentYacht(Yacht yacht, YachtSpecification yachtPlayerSpecs)
    {
        m_yacht = SetSpecForYacht(yacht, yachtPlayerSpecs);

        return m_yacht;
    }

    public int GetNextUpgradeNumberOfCurrentYacht()
    {
        return m_yacht.Specification[m_currentSpecId].CurrentNumberOfUpgrade + 1;
    }

    public int GetUpgradePriceOfCurrentYacht(int nextNumberOfUpgrade, CurrencyType currencyType)
    {
        return m_yacht.PricesOfUpgrade[m_currentSpecId].GetValueOfUpgradeByNumber(nextNumberOfUpgrade,currencyType);
    }

    private Yacht SetSpecForYacht(Yacht yacht, YachtSpecification playerSpecs)
    {
        // Only specifications 0 to 2 are copied, so the player's list needs at least three
        // entries. The yacht passed in is modified and then returned.
        for (int i = 0; i < 3; i++)
        {
            yacht.Specification[i].CurrentNumberOfUpgrade = playerSpecs.specificationList[i];
        }

        return yacht;
    }
}
