/*
 * Loads per-language enemy dialogs and turns dialog requests into static events for the view. The
 * constructor parses the JSON file named by the language code, then raises ShowCareerAfterGame, to
 * which SceneLoader hooks its overlay hiding.
 */
using UnityEngine;

public class CareerModel
{
    public delegate void CareerAction(int numberOfCurrentEnemy, string dialogText, string enemyName, bool isRace, TypeOfDialog typeOfDialog);
    public static event CareerAction ShowCareerDialogEvent;

    public delegate void ShowCareer();
    public static event ShowCareer ShowCareerAfterGame;

    public delegate void CloseCareer();
    public static event CloseCareer CloseDialogEvent;

    private CareerDialog m_careerDialog;

    private string PATH_TO_FILES = "Data/Dialogs/";

    public CareerModel()
    {
        LoadGameData();

        ShowCareerAfterGame();
    }

    public void ShowCareerDialog(int numberOfCurrentEnemy, TypeOfDialog typeOfDialog)
    {
        bool isRace = true;

        switch (typeOfDialog)
        {
            case TypeOfDialog.BeforeRace:
                break;
            case TypeOfDialog.BeforeWinRace:
                isRace = false;
                break;
            case TypeOfDialog.AfterWinRace:
                // The after-win dialog belongs to the previous entry: index 3 reads entry 2, and
                // the event reports 2 as well.
                numberOfCurrentEnemy--;
                isRace = false;
                break;
            default:
                isRace = false;
                break;
        }

        // The dialog type's integer value indexes enemyDialog, so the enum order must match the
        // order of dialogs in each JSON entry.
        string dialogText = m_careerDialog.careerData[numberOfCurrentEnemy].enemyDialog[(int) typeOfDialog].text;
        string enemyName = m_careerDialog.careerData[numberOfCurrentEnemy].enemyName;

        ShowCareerDialogEvent(numberOfCurrentEnemy, dialogText, enemyName, isRace, typeOfDialog);
    }

    public void CloseDialog()
    {
        CloseDialogEvent();
    }

    private void LoadGameData()
    {
        TextAsset targetFile = Resources.Load<TextAsset>(PATH_TO_FILES + LocalizationManager.Instance.CurrentLanguage);
        m_careerDialog = JsonUtility.FromJson<CareerDialog>(targetFile.text);
    }
}
