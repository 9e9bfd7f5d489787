using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Класс инициализации кнопок в меню Апгрейда
/// </summary>
public class UpgradeView : MonoBehaviour
{
    [SerializeField]
    private BottomBar m_bottonBar;

    /// <summary>
    /// Ключи в таблице локализации для текста кнопки
    /// </summary>
    [SerializeField]
    private string[] m_keysOfName;

    /// <summary>
    /// Общее количество кнопок на экране для апгрейда
    /// </summary>
    private const int NUMBER_OF_BUTTONS_ON_SCREEN = 3;

    /// <summary>
    /// Общее количество кнопок в данном массиве
    /// </summary>
    private const int TOTAL_NUMBER_OF_BUTTONS = 3;

    private void OnEnable()
    {
        UpgradeModel.UpgradeInitEvent += Init;
        UpgradeModel.ShowDefaultSpecEvent += SelectDefaultButton;
    }

    private void OnDisable()
    {
        UpgradeModel.UpgradeInitEvent -= Init;
        UpgradeModel.ShowDefaultSpecEvent -= SelectDefaultButton;
    }

    public void Init(Yacht yacht)
    {
        // Returned array must hold at least TOTAL_NUMBER_OF_BUTTONS entries, and m_keysOfName
        // needs the same length, or indexing below throws.
        RectTransform[] rectTransform = m_bottonBar.CreateButtons(TOTAL_NUMBER_OF_BUTTONS, NUMBER_OF_BUTTONS_ON_SCREEN, true);

        for (int i = 0; i < TOTAL_NUMBER_OF_BUTTONS; i++)
        {
            rectTransform[i].GetComponentInChildren<Text>().text = LocalizationManager.Instance.GetLocalizedValue(m_keysOfName[i]);
        }
    }

    public void SelectDefaultButton(int currentSpecId)
    {
        // currentSpecId is used directly as the bottom bar button index, so spec ids and button
        // order must match.
        m_bottonBar.GoToButtonUpgrade(currentSpecId);
    }
}
