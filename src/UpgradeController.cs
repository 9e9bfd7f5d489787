/*
 * Runs the yacht upgrade panel. It keeps one UpgradeModel for the profile's current yacht and
 * passes panel buttons and purchases on to it. Init builds the model only when a real yacht is
 * set; otherwise it is built the first time the upgrade screen opens. Profile events keep the
 * model in step when the current yacht changes or an upgrade is bought.
 */
using UnityEngine;

public class UpgradeController : MonoBehaviour, IBottomPanel
{
    private static UpgradeController m_instance;
    private UpgradeModel m_upgradeModel;

    public static UpgradeController Instance
    {
        get
        {
            return m_instance;
        }
    }

    public void Awake()
    {
        if (m_instance != null)
        {
            Debug.LogError("Dublication of Singleton");
            Destroy(this.gameObject);
        }
        else
        {
            m_instance = this;
        }
    }

    private void OnEnable()
    {
        ProfileModel.CurrentYachtChangedEvent += SetCurrentYachtById;
        ProfileModel.UpgradePurchaseEvent += UpgradeFinished;
        ScreenModel.OpenScreenEvent += OpenScreen; 
    }

    private void OnDisable()
    {
        ProfileModel.CurrentYachtChangedEvent -= SetCurrentYachtById;
        ProfileModel.UpgradePurchaseEvent -= UpgradeFinished;
        ScreenModel.OpenScreenEvent -= OpenScreen;
    }

    public void Init()
    {
        //Создание модели текущей яхты для работы с улучшениями
        int yachtId = ProfileController.Instance.CurrentYachtId;
        // With the default-yacht sentinel there is no yacht to upgrade, so m_upgradeModel stays
        // null until a later call builds it.
        if (yachtId != StaticManager.DEFAULT_YACHT_ID)
        {
            Yacht yacht = YachtController.Instance.GetYachtById(yachtId);
            // The profile's YachtsList is keyed by yacht id and gives the stored upgrade state,
            // which is paired with the yacht's base data.
            YachtSpecification yachtSpec = ProfileController.Instance.YachtsList[yachtId];
            m_upgradeModel = new UpgradeModel(yacht, yachtSpec);
            m_upgradeModel.UpgradeInitEventAction(yacht);
        }
    }

    public void SetCurrentYachtById(int yachtId)
    {
        Yacht yacht = YachtController.Instance.GetYachtById(yachtId);
        YachtSpecification yachtSpec = ProfileController.Instance.YachtsList[yachtId];

        try
        {
            m_upgradeModel.UpdateCurrentYacht(yacht, yachtSpec);
        }
        catch
        {

        }
    }

    //Когда происходит вызов панели улучшения
    public void OpenScreen(int currentScreenIndex)
    {
        // Only the upgrade screen index triggers work here; all other screens are ignored.
        if (currentScreenIndex == (int)ScreenIndex.Upgrade)
        {
            //Без яхты при Init модель создаётся при первом открытии
            if (m_upgradeModel == null)
            {
                Init();
            }
            // Each opening resets the panel to the model's default specification view.
            m_upgradeModel.ShowDefaultSpecAction();
        }
    }

    public void ShowStyle()
    {
        m_upgradeModel.ShowStyleAction();
    }

    //Покупка улучшения за хард
    public void UpgradePurchaseByHard()
    {
        m_upgradeModel.UpgradePurchaseAction(CurrencyType.Hard);
    }

    public void UpgradePurchaseBySoft()
    {
        m_upgradeModel.UpgradePurchaseAction(CurrencyType.Soft);
    }

    /// <summary>
    /// The bottom panel's button index is used directly as a specification id.
    /// </summary>
    public void OnClickByButton(int buttonIndex)
    {
        m_upgradeModel.ShowSpecByIdAction(buttonIndex);
    }

    /// <summary>
    /// After a purchase, the current yacht and its specification are read again from the profile so
    /// that the model reflects the new level. The upgraded spec is then shown again;
    /// numberOfUpgrade and price are not used here.
    /// </summary>
    private void UpgradeFinished(int specId, int numberOfUpgrade, int price)
    {
        int currentYachtId = ProfileController.Instance.CurrentYachtId;
        Yacht yacht = YachtController.Instance.GetYachtById(currentYachtId);
        YachtSpecification yachtSpec = ProfileController.Instance.YachtsList[currentYachtId];
        m_upgradeModel.UpdateCurrentYacht(yacht, yachtSpec);
        m_upgradeModel.ShowSpecByIdAction(specId);
    }
}
