/*
 * Builds the shop's bottom bar of yacht buttons when the shop initializes. Each button gets the
 * localized yacht name, a class tag and a class color. The bar then scrolls to the player's
 * current yacht.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopView : MonoBehaviour
{
    #region Variables
    [SerializeField] private BottomBar m_bottonBar;
    [SerializeField] private Color[] m_yachtIconColors;
    private const int NUMBER_OF_BUTTONS_ON_SCREEN = 5;
    private const string PREFIX_FOR_CLASS_NAME = "S";
    #endregion



    #region UnityMethods
    private void OnEnable()
    {
        ShopModel.ShopInitEvent += Init;
        ShopModel.ShowDefaultYachtEvent += SelectDefaultButton;
    }

    private void OnDisable()
    {
        ShopModel.ShopInitEvent -= Init;
        ShopModel.ShowDefaultYachtEvent -= SelectDefaultButton;
    }
    #endregion

    #region Methods
    private void Init(Dictionary<int, Yacht> listOfYachts)
    {
        RectTransform[] buttons = m_bottonBar.CreateButtons(listOfYachts.Count,
            NUMBER_OF_BUTTONS_ON_SCREEN, false);
        // The dictionary is read by keys 0 to Count-1, so yacht IDs must run consecutively from
        // zero; a missing key throws KeyNotFoundException.
        for (int i = 0; i < listOfYachts.Count; i++)
        {
            SetButtonYachtNameAndClass(listOfYachts[i], buttons[i].gameObject);
        }
        int currentYachtId = ProfileController.Instance.CurrentYachtId;
        SelectDefaultButton(currentYachtId);
    }

    private void SetButtonYachtNameAndClass(Yacht yacht, GameObject button)
    {
        // The first Text must be the name and the second the class label; the second Image in
        // hierarchy order takes the class color.
        Text[] texts = button.GetComponentsInChildren<Text>();
        Image[] images = button.GetComponentsInChildren<Image>();
        texts[0].text = LocalizationManager.Instance.GetLocalizedValue(yacht.Name);
        // Class values start at zero but are shown from one, so class 0 becomes "S1". The same
        // zero-based value indexes m_yachtIconColors.
        texts[1].text = PREFIX_FOR_CLASS_NAME + ((int)yacht.YachtClass + 1).ToString();
        images[1].color = m_yachtIconColors[(int)yacht.YachtClass];
    }

    //Subscribers
    public void SelectDefaultButton(Yacht yacht, int currentYachtId, bool needChange)
    {
        // The default yacht ID leaves the bar where it is.
        if (currentYachtId != StaticManager.DEFAULT_YACHT_ID)
        {
            m_bottonBar.GoToButtonShop(currentYachtId);
        }
    }

    public void SelectDefaultButton(int currentYachtId)
    {
        if (currentYachtId != StaticManager.DEFAULT_YACHT_ID)
        {
            m_bottonBar.GoToButtonShop(currentYachtId);
        }
    }
    #endregion
}
