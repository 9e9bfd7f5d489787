/*
 * Forwards an end-of-animation call to ScreenController so it opens the current screen.
 */
using UnityEngine;

public class ScreenItem : MonoBehaviour
{
    #region Variables
    [SerializeField] private int m_screenNumber;
    #endregion



    #region Methods
    public void EndAnimation()
    {
        ScreenController.Instance.OpenCurrentScreen();
    }
    #endregion
}
