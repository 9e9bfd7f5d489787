using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Класс отображения панели покупки апгрейда в сцене Гаража
/// </summary>
public class UpgradePurchaseView : MonoBehaviour
{
    /// <summary>
    /// Игровой обьект панели покупки апгрейда
    /// </summary>
    [SerializeField]
    private GameObject m_parentOfButtons;

    /// <summary>
    /// Кнопка покупки, которая привязана к мягкой валюте
    /// </summary>
    [SerializeField]
    private Text m_softPriceButton;

    /// <summary>
    /// Подписка на событие обновления спецификации и стиля при открытии и закрытии в ModelUpgrade
    /// </summary>
    private void OnEnable()
    {
        // Handlers are static events, so they are removed in OnDisable; otherwise a destroyed view
        // would stay subscribed and be called again.
        UpgradeModel.ShowSpecEvent += UpdateButtons;
        UpgradeModel.ShowStyleEvent += HidePurchasePanel;
    }

    /// <summary>
    /// Отписка от события обновления спецификации и стиля при закрытии
    /// </summary>
    private void OnDisable()
    {
        UpgradeModel.ShowSpecEvent -= UpdateButtons;
        UpgradeModel.ShowStyleEvent -= HidePurchasePanel;
    }

    /// <summary>
    /// Обновление цены на кнопке апгрейда
    /// </summary>
    /// <param name="yacht">Текущая яхта игрока</param>
    private void UpdateButtons(Yacht yacht, int specId)
    {
        // CurrentNumberOfUpgrade counts finished upgrades, so the price shown is for the next one:
        // with 2 done, upgrade 3 is priced.
        int upgradeNumber = yacht.Specification[specId].CurrentNumberOfUpgrade + 1;

        // Once the next number would pass the limit, the spec is maxed out and the whole purchase
        // panel is hidden instead of showing a price.
        if (upgradeNumber <= StaticManager.LIMIT_OF_NUMBER_FOR_UPGRADE)
        {
            // "N0" formats with group separators and no decimals, using the current culture.
            m_softPriceButton.text = yacht.PricesOfUpgrade[specId].GetValueOfUpgradeByNumber(upgradeNumber, CurrencyType.Soft).ToString("N0");
            m_parentOfButtons.SetActive(true);
        }
        else
        {
            m_parentOfButtons.SetActive(false);
        }
    }

    /// <summary>
    /// Скрытие панели покупки при закрытии окна стилей
    /// </summary>
    private void HidePurchasePanel()
    {
        m_parentOfButtons.SetActive(false);
    }
}
