/*
 * Drives the yacht shop with two ids: the current yacht the player has set active, and the visible
 * yacht being previewed. Both start at the id passed in. Actions raise static events for the view
 * and then update these ids. SetActiveOfYachtAction promotes the visible yacht to current,
 * purchases and prices always use the visible yacht, and ShowDefaultYacht sets the preview back to
 * the current one. Yachts are looked up by dictionary key, so an unknown id throws
 * KeyNotFoundException.
 */
using System.Collections.Generic;

public class ShopModel
{
    public delegate void ShopAction(Dictionary<int, Yacht> listOfYachts);
    public static event ShopAction ShopInitEvent;

    public delegate void ShowYacht(Yacht yacht, int currentYachtId, bool needChange);
    public static event ShowYacht ShowYachtEvent;
    public static event ShowYacht ShowDefaultYachtEvent;

    public delegate void ShopPurchase(int yachtId, int price, CurrencyType currencyType);
    public static event ShopPurchase YachtPurchaseEvent;

    public delegate void YachtChange(int currentYachtId, YachtClass yachtClass);
    public static event YachtChange ChangeYachtSpriteEvent;

    public delegate void YachtActive(int activeId);
    public static event YachtActive YachtActiveEvent;

    private int m_currentYachtId;
    private int m_visibleYachtId;
    private Dictionary<int, Yacht> m_listOfYachts;

    public int CurrentYachtId
    {
        get
        {
            return m_currentYachtId;
        }
    }

    public int VisibleYachtId
    {
        get
        {
            return m_visibleYachtId;
        }
    }

    public ShopModel(Dictionary<int, Yacht> listOfYachts, int currentYachtId)
    {
        m_currentYachtId = currentYachtId;
        m_visibleYachtId = currentYachtId;
        // The dictionary is held by reference, so RemoveAllYachts also empties the caller's
        // dictionary.
        m_listOfYachts = listOfYachts;
    }

    public void ShopInitEventAction()
    {
        ShopInitEvent(m_listOfYachts);
    }

    public void OpenTutorialShopAction()
    {
        ShowTutorialYacht();
    }

    public void ShowYachtByIdAction(int yachtId)
    {
        // needChange is computed before the visible id is updated, so it is true only when the
        // preview moves to a different yacht.
        ShowYachtEvent(m_listOfYachts[yachtId], m_currentYachtId, m_visibleYachtId != yachtId);
        ShowYachtById(yachtId);
    }

    public void SetActiveOfYachtAction()
    {
        YachtActiveEvent(m_visibleYachtId);
        SetCurrentYachtById(m_visibleYachtId);
    }

    public void ChangeYachtSpriteAction(bool isCurrentYacht = false)
    {
        if (isCurrentYacht == true)
        {
            ChangeYachtSpriteEvent(m_currentYachtId,
                m_listOfYachts[m_currentYachtId].YachtClass);
        }
        else if (m_visibleYachtId != StaticManager.DEFAULT_YACHT_ID)
        {
            // Without the flag, the previewed yacht's sprite changes, unless the previewed yacht
            // is the default one.
            ChangeYachtSpriteEvent(m_visibleYachtId,
                m_listOfYachts[m_visibleYachtId].YachtClass);
        }
    }

    public void YachtPurchaseAction(CurrencyType currencyType)
    {
        YachtPurchaseEvent(m_visibleYachtId, GetPriceOfVisibleYacht(currencyType), currencyType);
    }

    public int ShowYachtById(int yachtId)
    {
        m_visibleYachtId = yachtId;

        return m_visibleYachtId;
    }

    public int SetCurrentYachtById(int yachtId)
    {
        m_currentYachtId = yachtId;

        return m_currentYachtId;
    }

    public int ShowDefaultYacht()
    {
        if (m_currentYachtId != StaticManager.DEFAULT_YACHT_ID)
        {
            // Handlers get the current yacht with needChange set to true. For the default yacht no
            // event is raised, but the visible id is still reset.
            ShowDefaultYachtEvent(m_listOfYachts[m_currentYachtId], m_currentYachtId, true);
        }

        m_visibleYachtId = m_currentYachtId;

        return m_visibleYachtId;
    }

    public int ShowTutorialYacht()
    {
        m_currentYachtId = StaticManager.DEFAULT_YACHT_ID;
        m_visibleYachtId = StaticManager.DEFAULT_YACHT_ID;
        // Both ids are first set to the default id, and then the visible id is set to 0, which is
        // also the value returned.
        return ShowYachtById(0);
    }

    public YachtClass GetYachtClassByID(int yachtId)
    {
        return m_listOfYachts[yachtId].YachtClass;
    }

    public void RemoveAllYachts()
    {
        m_listOfYachts.Clear();
    }

    public int GetPriceOfVisibleYacht(CurrencyType currencyType)
    {
        // Any currency other than Hard falls back to the soft price.
        if(currencyType == CurrencyType.Hard)
        {
            return m_listOfYachts[m_visibleYachtId].Price.StartValueHardCurrency;
        }
        return m_listOfYachts[m_visibleYachtId].Price.StartValueSoftCurrency;
    }
}
