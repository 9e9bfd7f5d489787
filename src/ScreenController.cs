/*
 * Switches menu screens by pairing a ScreenModel with child objects under one parent. Init
 * activates only the main screen, opens it, and reopens the map if it was left open. Later
 * requests go through LaunchOpenScreenByIndex, which does nothing while m_movingAllowed is false;
 * OpenCurrentScreen sets the flag back to true.
 */
using UnityEngine;
using Syverix;

public class ScreenController : MonoBehaviour
{
    [SerializeField]
    private Transform m_screensParent;

    private static ScreenController m_instance;
    private ScreenModel m_model;
    private bool m_movingAllowed;

    public static ScreenController Instance
    {
        get
        {
            return m_instance;
        }
    }

    private void Awake()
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

    public void Init()
    {
        m_model = new ScreenModel(ScreenIndex.Main);
        int curScreenIndex = (int)ScreenIndex.Main;
        for (int i = 0; i < m_screensParent.childCount; i++)
        {
            // Each screen's visible content is the first child of each child of the parent. Only
            // child i equal to the Main index is activated, so the child order must match
            // ScreenIndex.
            m_screensParent.GetChild(i).GetChild(0).gameObject.SetActive((i == curScreenIndex));
        }
        OpenCurrentScreen();
        if (DataOfGame.Instance.OpenedMap)
        {
            MapController.Instance.SetActiveMap(true);
        }
    }

    //Вызов скрытия текущего экрана и показ следующего экрана
    public void LaunchOpenScreenByIndex(int nextScreenIndex)
    {
        if (m_movingAllowed)
        {
            // The screen that is already open is not closed, so no animation end would allow moving again.
            m_movingAllowed = !m_model.CloseCurrentScreen(nextScreenIndex);
            // The map is hidden whenever a request is accepted, whatever the model returned.
            MapController.Instance.SetActiveMap(false);
        }
    }

    public void OpenCurrentScreen()
    {
        m_model.OpenCurrentScreen();
        // This re-enables screen requests after the model opens a screen.
        m_movingAllowed = true;
    }

    //Вызывается в конце анимации Menu панелей
    public void EndAnimationOfMenuPanels()
    {
        m_model.EndAnimationMenu();
    }
}
