/*
 * Scene singleton that owns a CareerModel and opens and closes the career dialog through it. Init
 * creates the model, so it must run before any ShowCareerDialog or CloseCareerDialog call. Init
 * also reopens a pending result dialog recorded in the profile.
 */
using UnityEngine;

public class CareerController : MonoBehaviour
{
	private static CareerController m_instance;
	private CareerModel m_model;

    public static CareerController Instance
	{
		get { return m_instance; }
	}

	public void Awake()
	{
		if (m_instance != null)
		{
			Debug.LogError("Dublication of Singleton");
			Destroy(gameObject);
		}
		else
			m_instance = this;
	}


    public void Init()
    {
        m_model = new CareerModel();

        // The flag is 1 for a pending win dialog and 2 for a pending loss dialog; any other value
        // shows nothing.
        if (ProfileController.Instance.IsShowResultCareerDialog == 1)
        {
            ShowCareerDialog(TypeOfDialog.AfterWinRace);
        }
        else if (ProfileController.Instance.IsShowResultCareerDialog == 2)
        {
            ShowCareerDialog(TypeOfDialog.AfterLoseRace);
        }
    }
		

	public void ShowCareerDialog(TypeOfDialog type)
	{
		int numberOfZone = ProfileController.Instance.CareerNumberTotal;

		// The pending flag is cleared and saved before showing, so the next Init does not show the
		// same result dialog again.
		ProfileController.Instance.IsShowResultCareerDialog = 0;

		ProfileController.Instance.Save();

		m_model.ShowCareerDialog(numberOfZone,type);
	}
	public void ShowCareerDialog()
	{
		ShowCareerDialog(TypeOfDialog.BeforeRace);
	}


	public void CloseCareerDialog()
	{
		m_model.CloseDialog();
	}

}
