/*
 * Decides when to offer the app-rating prompt. Init builds a model from the stored rated flag and
 * the total career count, and the model is asked to show the prompt when a career dialog of the
 * after-win type is raised. Init must run before that event fires or the close and rate buttons
 * are used, because each call goes through the model.
 */
using UnityEngine;

public class RateAppController : MonoBehaviour
{
    private static RateAppController m_instance;
    private bool m_isAppRated;
    public static RateAppController Instance { get { return m_instance; } }
    private RateAppModel m_model;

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
        CareerModel.ShowCareerDialogEvent += ShowRateApp;
    }

    private void OnDisable()
    {
        CareerModel.ShowCareerDialogEvent -= ShowRateApp;
    }

    public void Init()
    {
        m_isAppRated = ProfileController.Instance.RateAppStatus;
        int careerNumber = ProfileController.Instance.CareerNumberTotal;
        m_model = new RateAppModel(m_isAppRated, careerNumber);
    }

    /// <summary>
    /// Only the dialog type is read; the other parameters exist to match the career dialog event's
    /// signature.
    /// </summary>
    public void ShowRateApp(int numberOfCurrentEnemy, string dialogText, string enemyName, bool isRace, TypeOfDialog typeOfDialog)
    {
        if (typeOfDialog == TypeOfDialog.AfterWinRace)
        {
            m_model.ShowRateApp();
        }
    }

    public void CloseRateAppDialog()
    {
        m_model.CloseRateAppDialog();
    }

    public void RateApp()
    {
        m_model.RateApp();
    }

}
