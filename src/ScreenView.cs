/*
 * Animates transitions between the screens under m_screens. A close event shows the target screen
 * and sets direction flags on both screens' animators. The following open event hides the old
 * screen, clears those flags and updates the back button. The two stored indices carry the
 * transition from the close event to the open event.
 */
using UnityEngine;

public class ScreenView : MonoBehaviour
{
    #region Variables
    [SerializeField] private Transform m_screens;
    [SerializeField] private Animator[] m_screenAnimators;
    [SerializeField] private GameObject m_backBtn;

    private int m_currentScreenIndex;
    private int m_nextScreenIndex;
    #endregion



    #region UnityMethods
    private void OnEnable()
    {
        ScreenModel.CloseScreenEvent += ClosePanel;
        ScreenModel.OpenScreenEvent += EndAnimation;
    }

    private void OnDisable()
    {
        ScreenModel.CloseScreenEvent -= ClosePanel;
        ScreenModel.OpenScreenEvent -= EndAnimation;
    }
    #endregion



    #region Methods
    private void ClosePanel(int currentScreenIndex, int nextScreenIndex)
    {
        m_currentScreenIndex = currentScreenIndex;
        m_nextScreenIndex = nextScreenIndex;

        ActiveScreenByNumber(nextScreenIndex, true);

        // Moving to a higher index slides the new screen in from the right and the old one
        // backward; otherwise the new one comes from the left and the old one goes forward. For
        // example, going from 0 to 2 sets IsRight on screen 2 and IsBackward on screen 0.
        if (nextScreenIndex > currentScreenIndex)
        {
            ActiveScreen("IsRight",
                "IsBackward",
                "MoveBackward", isMoveWater: true);
        } 
        else
        {
            ActiveScreen("IsLeft",
                "IsForward",
                "MoveForward");
        }
    }

    public void EndAnimation(int currentScreenIndex)
    {
        // Equal indices mean no close event is pending, as after a finished transition, so the
        // index passed with the open event is used for both.
        if (m_currentScreenIndex == m_nextScreenIndex)
        {
            m_currentScreenIndex = currentScreenIndex;
            m_nextScreenIndex = currentScreenIndex;
        }
        ActiveScreenByNumber(m_currentScreenIndex, false);
        ResetParametersOfAnimator(m_screenAnimators[m_nextScreenIndex]);
        ResetParametersOfAnimator(m_screenAnimators[m_currentScreenIndex]);
        // From here on both indices are equal until the next close event.
        m_currentScreenIndex = m_nextScreenIndex;

        ActiveScreenByNumber(m_nextScreenIndex, true);
        SetActiveBackButton();
    }

    private void SetActiveBackButton()
    {
        m_backBtn.SetActive(m_currentScreenIndex != (int)ScreenIndex.Main);
    }

    private void SetActiveBackButton(int tutorialInt)
    {
        SetActiveBackButton();
    }

    private void ActiveScreen(string sideOfScreen, string actionOfScreen, string actionOfYacht, bool isMoveWater = false)
    {
        m_screenAnimators[m_nextScreenIndex].SetBool(sideOfScreen, true);
        m_screenAnimators[m_currentScreenIndex].SetBool(actionOfScreen, true);
    }   

    private void ActiveScreenByNumber(int screenNumber, bool isActive)
    {
        m_screens.GetChild(screenNumber).GetChild(0).gameObject.SetActive(isActive);
    }

    private void ResetParametersOfAnimator(Animator animator)
    {
        animator.SetBool("IsRight", false);
        animator.SetBool("IsForward", false);
        animator.SetBool("IsLeft", false);
        animator.SetBool("IsBackward", false);
    }
    #endregion
}
