/*
 * Shows the rate-app screen when RateAppModel asks for the dialog, and hides it when the dialog is
 * closed or the app is rated.
 */
using UnityEngine;

public class RateAppView : MonoBehaviour
{
    [SerializeField] private GameObject m_rateAppScreen;
    #region UnityMethods

    private void OnEnable()
    {
        RateAppModel.ShowDialogEvent += ShowRateAppDialog;
        RateAppModel.CloseRateAppDialogEvent += CloseRateAppScreen;
        // Rating and closing share one handler because both only hide the screen.
        RateAppModel.RateAppEvent += CloseRateAppScreen;
    }

    private void OnDisable()
    {
        RateAppModel.ShowDialogEvent -= ShowRateAppDialog;
        RateAppModel.CloseRateAppDialogEvent -= CloseRateAppScreen;
        RateAppModel.RateAppEvent -= CloseRateAppScreen;
    }

    private void ShowRateAppDialog()
    {
        m_rateAppScreen.SetActive(true);
    }

    private void CloseRateAppScreen()
    {
        m_rateAppScreen.SetActive(false);
    }


    #endregion
}
