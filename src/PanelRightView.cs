/*
 * Drives the right-side menu panel when screens change. Opening shows the panel for that screen,
 * toggles the specs panel and starts watching the animator. Update then reports to
 * ScreenController once the animator's layer 0 reaches its "Temp" state.
 */
using UnityEngine;

public class PanelRightView : MonoBehaviour
{
    #region Variables
    [SerializeField] private Animator m_animator;
    [SerializeField] private GameObject[] m_panels;
    [SerializeField] private GameObject m_specsPanel;

    /// <summary>
    /// True while no open animation is being watched. OpenPanel clears it and Update sets it again,
    /// so EndAnimationOfMenuPanels runs once per open.
    /// </summary>
    private bool m_animationEnd = true;
    #endregion



    #region UnityMethods
    private void OnEnable()
    {
        ScreenModel.CloseScreenEvent += ClosePanel;
        ScreenModel.OpenScreenEvent += OpenPanel;
    }

    private void OnDisable()
    {
        ScreenModel.CloseScreenEvent -= ClosePanel;
        ScreenModel.OpenScreenEvent -= OpenPanel;
    }
    #endregion



    #region Methods
    private void SetActivePanel(bool firstCondition, bool secondCondition, int visibleNumberOfStage)
    {
        m_animator.gameObject.SetActive(firstCondition && secondCondition);
        m_animator.SetTrigger("Show");
    }

    private void Start()
    {
        m_animator.SetTrigger("Show");
    }

    private void Update()
    {
        if (!m_animationEnd)
        {
            if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("Temp"))
            {
                m_animationEnd = true;
                ScreenController.Instance.EndAnimationOfMenuPanels();
            }
        }
    }

    private void OpenPanel(int screenIndex)
    {       
        m_animator.gameObject.SetActive(true);
        ActivePanelByIndex(screenIndex);
        m_animator.SetTrigger("Show");
        // The specs panel is visible only on the Shop and Upgrade screens.
        m_specsPanel.SetActive(screenIndex == (int)ScreenIndex.Shop ||
            screenIndex == (int)ScreenIndex.Upgrade);
        m_animationEnd = false;
    }

    private void ClosePanel(int screenIndex, int nextScreenIndex)
    {
        m_animator.SetTrigger("Hide");        
    }

    private void ActivePanelByIndex(int index)
    {
        // The loop starts at 1, so element 0 keeps whatever active state it already has. Every
        // other element is active only when its index equals the screen index.
        for (int i = 1; i < m_panels.Length; i++)
        {
            m_panels[i].SetActive(i == index);
        }
    }
    #endregion
}
