/*
 * Runs the game's startup sequence on Start, then initializes the Facebook SDK. InitGame calls
 * each singleton's setup in a fixed order. Yachts and the profile load first because later Init
 * methods read ProfileController. StagePackLoadedEvent fires after ResourcesManager is
 * initialized.
 */
using UnityEngine;
using Facebook.Unity;

public class MainController : MonoBehaviour
{
	public delegate void MainControllerDelegate();
	public static event MainControllerDelegate StagePackLoadedEvent;

	private void Start()
	{
		InitGame();
        FB.Init();
    }

	private void InitGame()
	{
		YachtController.Instance.LoadYachts();
		ProfileController.Instance.Load();

        // The Loaded flag set by TutorialFunnel.Init keeps it from being initialized twice.
        if (TutorialFunnel.Instance.Loaded == false)
        {
            TutorialFunnel.Instance.Init();
        }

        StoryController.Instance.Init();
		HintController.Instance.Init();
		ZoneController.Instance.LoadZones();
		ResourcesManager.Instance.Init(); 
		StagePackLoadedEvent();
		RateAppController.Instance.Init();
		CareerController.Instance.Init();
		SceneLoader.Instance.DisableLoader();
		EnergyController.Instance.Init();
		ExperienceController.Instance.Init();
		ShopController.Instance.Init();
		UpgradeController.Instance.Init();
        MapController.Instance.Init();
		ScreenController.Instance.Init();
    }
}
