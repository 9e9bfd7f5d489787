/*
 * Shows the bottom panel that matches the screen being opened and drives its animator.
 * Screen-close events play "Hide", and screen-open events switch the visible panel before playing
 * "Show".
 */
using UnityEngine;

public class PanelBottomView : MonoBehaviour
{
    #region Variables
    [SerializeField] private Animator m_animator;
    [SerializeField] private GameObject[] m_panelsBottom;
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

    private void Start()
    {
        m_animator.SetTrigger("Show");
    }
    #endregion



    #region Methods
    private void OpenPanel(int screenIndex)
    {
        ActivePanelByIndex(screenIndex);
        m_animator.SetTrigger("Show");
    }

    private void ClosePanel(int screenIndex, int nextScreenIndex)
    {
        m_animator.SetTrigger("Hide");
    }

    private void ActivePanelByIndex(int index)
    {
        // Only the panel whose array index equals the screen index ends up active, so an index
        // outside the array leaves every panel hidden.
        for (int i = 0; i < m_panelsBottom.Length; i++)
        {
            m_panelsBottom[i].SetActive(i == index);
        }
    }
    #endregion
}
