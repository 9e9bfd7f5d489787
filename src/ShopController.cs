/*
 * Drives the yacht shop and serves as a bottom-panel handler. Init builds a ShopModel from the
 * yacht list and the profile's current yacht id, and the public methods pass button actions on to
 * that model. Profile purchase events update the current yacht, and screen-open events choose
 * which yacht to show. Init must run before any event or button call, because every call goes
 * through the model.
 */
using UnityEngine;

public class ShopController : MonoBehaviour, IBottomPanel
{
    private static ShopController m_instance;
    private ShopModel m_shopModel;

    public static ShopController Instance
    {
        get
        {
            return m_instance;
        }
    }

    private void OnEnable()
    {
        ProfileModel.YachtPurchaseEvent += SetCurrentYachtById;
        ScreenModel.OpenScreenEvent += OpenScreen;
    }

    private void OnDisable()
    {
        ProfileModel.YachtPurchaseEvent -= SetCurrentYachtById;
        ScreenModel.OpenScreenEvent -= OpenScreen;
    }

    public void Awake()
    {
        if (m_instance != null)
        {
            Debug.LogError("Dublication of Singleton");
            Destroy(this.gameObject);
        } else
        {
            m_instance = this;
        }
    }

    public void Init()
    {
        int currentYachtId = ProfileController.Instance.CurrentYachtId;
        m_shopModel = new ShopModel(YachtController.Instance.GetListOfYachts(), currentYachtId);
        m_shopModel.ShopInitEventAction();
    }
    
    /// <summary>
    /// Screen indices other than Shop and Main cause no change here.
    /// </summary>
    private void OpenScreen(int currentScreenIndex)
    {
        //Если вызван магазин, то показываем замену Яхты в ShopView
        if (currentScreenIndex == (int)ScreenIndex.Shop)
        {
            int yachtId = m_shopModel.ShowDefaultYacht();
            // The model may return the default-yacht sentinel; it is replaced by id 0 so that a
            // real yacht is shown.
            if (yachtId == StaticManager.DEFAULT_YACHT_ID)
            {
                yachtId = 0;
            }
            ShowYachtById(yachtId);
        }
        if (currentScreenIndex == (int)ScreenIndex.Main)
        {
            int yachtId = ProfileController.Instance.CurrentYachtId;
            // On the main screen the profile's yacht is shown only when a real yacht is set; with
            // the sentinel nothing changes.
            if (yachtId != StaticManager.DEFAULT_YACHT_ID)
            {
                ShowYachtById(yachtId);
            }
        }
    }

    public void OpenTutorialShop()
    {
        m_shopModel.OpenTutorialShopAction();
    }

    public void YachtPurchaseByHard()
    {
        m_shopModel.YachtPurchaseAction(CurrencyType.Hard);
    }

    public void YachtPurchaseBySoft()
    {
        m_shopModel.YachtPurchaseAction(CurrencyType.Soft);
    }

    public void SetActiveOfYacht()
    {
        m_shopModel.SetActiveOfYachtAction();
    }

    public void SetCurrentYachtById(int currentYachtId)
    {
        m_shopModel.SetCurrentYachtById(currentYachtId);
    }

    public void ChangeYachtSprite()
    {
        m_shopModel.ChangeYachtSpriteAction(false);
    }

    /// <summary>
    /// The index from the bottom panel is used directly as a yacht id.
    /// </summary>
    public void OnClickByButton(int buttonIndex)
    {
        ShowYachtById(buttonIndex);
    }

    public YachtClass GetYachtClassById(int yachtId)
    {
        return m_shopModel.GetYachtClassByID(yachtId);
    }

    private void ShowYachtById(int yachtId)
    {
        m_shopModel.ShowYachtByIdAction(yachtId);
    }
}
