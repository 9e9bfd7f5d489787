/// <summary>
/// Tracks the selected style index, capped at STYLE_LIMIT, and raises static events for the style
/// panel. An index below the limit counts as not complete, and one at or above it counts as
/// complete; with the limit at 3, index 2 is incomplete and 3 is complete. ShowStyleAction and
/// StyleUpdateAction store the index first and then report it with its completion flag.
/// StyleUpdateAction also raises a preview for the given yacht.
/// </summary>
public class StyleModel
{
    public delegate void StyleActive(bool isActive, bool isComplete, int currentStyleIndex);
    public static event StyleActive StyleActiveEvent;

    public delegate void StyleShow(int yachtId, int styleIndex);
    public static event StyleShow StyleShowPreviewEvent;

    public delegate void StylePurchaseActive(int yachtId, int styleIndex, int price, CurrencyType currencyType);
    public static event StylePurchaseActive StylePurchaseEvent;

    public static int STYLE_LIMIT = 3;

    private int m_currentStyleIndex;

    public int CurrentStyleIndex
    {
        get
        {
            return m_currentStyleIndex;
        }
    }

    public StyleModel(int styleIndex)
    {
        SetCurrentStyleIndex(styleIndex);
    }

    public void CloseStyleAction()
    {
        StyleActiveEvent(false, false, m_currentStyleIndex);
    }

    public void ShowPreviewOfStyleAction(int yachtId, int styleIndex)
    {
        StyleShowPreviewEvent(yachtId, styleIndex);
    }

    public void ShowStyleAction(int currentStyleIndex)
    {
        ShowStyle(currentStyleIndex);
        if (currentStyleIndex < STYLE_LIMIT)
        {
            // The event receives the index as it was passed in, not the clamped value that was
            // stored.
            StyleActiveEvent(true, false, currentStyleIndex);
        }
        else
        {
            StyleActiveEvent(true, true, currentStyleIndex);
        }
    }

    public void StylePurchaseAction(int yachtId,int styleIndex, int price, CurrencyType currencyType)
    {
        StylePurchaseEvent(yachtId,styleIndex, price, currencyType);
    }

    public void StyleUpdateAction(int yachtId,int styleIndex)
    {
        bool isComplete = StyleUpdate(styleIndex);
        StyleActiveEvent(true, isComplete, styleIndex);
        StyleShowPreviewEvent(yachtId, styleIndex);
    }

    public int ShowStyle(int styleIndex)
    {
        SetCurrentStyleIndex(styleIndex);

        return m_currentStyleIndex;
    }

    public bool StyleUpdate(int styleIndex)
    {
        SetCurrentStyleIndex(styleIndex);
        bool isComplete = true;
        if (styleIndex < STYLE_LIMIT)
        {
            isComplete = false;
        }
        return isComplete;
    }

    private void SetCurrentStyleIndex(int styleIndex)
    {
        if (styleIndex > STYLE_LIMIT)
            UnityEngine.Debug.Log("StyleIndex is larger than STYLE_LIMIT! Value clamped to limit.");

        // Values above the limit are logged and stored as the limit, so 5 becomes 3. Lower values,
        // negatives included, are stored unchanged.
        m_currentStyleIndex = (styleIndex <= STYLE_LIMIT) ? styleIndex : STYLE_LIMIT;
    }

}
