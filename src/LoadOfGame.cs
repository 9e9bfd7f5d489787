/*
 * Collects everything a race needs before the Game scene loads and hands it over through
 * DataOfGame. Map preview events fill player and enemy yacht stats, reward, stage and difficulty
 * for single or career races, while the tutorial setup is called directly. PrepareForRace then
 * checks energy, yacht class and rating gap before starting. StartOfRace copies the collected
 * state into DataOfGame, asks SceneLoader for the Game scene and raises StartOfRaceEvent. The
 * setup methods share fields, so a preview must run before PrepareForRace for its values to apply.
 */
using System;
using UnityEngine;

public class LoadOfGame : MonoBehaviour
{
    public delegate void LoadOfGameWarning();
    public static event LoadOfGameWarning TooComplexRaceEvent;

    public delegate void WrongYachtDelegate(String yachtClass);
    public static event WrongYachtDelegate WrongYachtEvent;

    public delegate void StartOfRaceDelegate(RaceType raceType);
    public static event StartOfRaceDelegate StartOfRaceEvent;

    private static LoadOfGame m_instance;

    private YachtControl m_playerYacht;
    private YachtControl m_enemyYacht;

    private ListOfStages m_listOfStages;
    private int m_numberOfEnemy;
    private int m_numberOfStage;

    private Syverix.Reward m_reward;
    private RaceType m_raceType;
    private YachtClass m_yachtPlayerClass;

    /// <summary>
    /// Totals from StaticMethods.GetTotalRating over mobility, armor and skill; only the career
    /// path compares them.
    /// </summary>
    private float m_playerRating;
    private float m_enemyRating;

    public static LoadOfGame Instance
    {
        get { return m_instance; }
    }

    public YachtControl PlayerYacht
    {
        get { return m_playerYacht; }
    }

    public YachtControl EnemyYacht
    {
        get { return m_enemyYacht; }
    }

    /// <summary>
    /// Largest allowed lead of enemy over player rating in career races; a gap of exactly 8 still
    /// passes.
    /// </summary>
    private const int MAX_DIFFERENCE_IN_RATINGS = 8;

    void Awake()
    {
        // A second instance destroys its own object and leaves the first as Instance.
        if (m_instance != null)
        {
            Debug.LogError("Dublication of Singleton");
            Destroy(gameObject);
        }
        else
        {
            m_instance = this;
        }
    }

    private void OnEnable()
    {
        // Subscribed only while enabled, so a disabled loader ignores map previews.
        MapModel.ShowSingleRacePreviewEvent += SetDataForSingleRace;
        MapModel.ShowCareerRacePreviewEvent += SetDataForCareerRace;
    }

    private void OnDisable()
    {
        MapModel.ShowSingleRacePreviewEvent -= SetDataForSingleRace;
        MapModel.ShowCareerRacePreviewEvent -= SetDataForCareerRace;
    }

    public void PrepareForRace()
    {
        // Stops when the profile reports less than one unit of energy; no event is raised.
        if (!ProfileController.Instance.EnoughEnergy(1))
            return;

        switch (m_raceType)
        {
            case RaceType.Career:
                // The stage index must equal the player's yacht class as an integer; stage 2 with
                // another class reports "S3".
                if (m_numberOfStage != (int) m_yachtPlayerClass)
                {
                    WrongYachtEvent("S" + (m_numberOfStage + 1));
                    return;
                }

                // Example: enemy 20 and player 11 differ by 9, which is above 8, so the race is
                // refused.
                if (m_enemyRating - m_playerRating > MAX_DIFFERENCE_IN_RATINGS)
                {
                    TooComplexRaceEvent();
                    return;
                }

                // Career races open the enemy dialog instead of loading the scene here.
                CareerController.Instance.ShowCareerDialog();
                break;
            case RaceType.Single:
                if (m_numberOfStage != (int) m_yachtPlayerClass)
                {
                    WrongYachtEvent("S" + (m_numberOfStage + 1));
                    return;
                }

                StartOfRace();
                break;
            // The tutorial skips both checks; its setup sets neither the stage nor the player
            // class.
            case RaceType.Tutorial:
                StartOfRace();
                break;
        }
    }

    public void StartOfRace()
    {
        DataOfGame.Instance.PlayerYacht = m_playerYacht;
        DataOfGame.Instance.EnemyYacht = m_enemyYacht;

        DataOfGame.Instance.RaceType = m_raceType;
        DataOfGame.Instance.Reward = m_reward;

        DataOfGame.Instance.NumberOfStage = m_numberOfStage;
        DataOfGame.Instance.NumberOfEnemy = m_numberOfEnemy;
        
        DataOfGame.Instance.CurrentLanguage = LocalizationManager.Instance.CurrentLanguage;

        SceneLoader.Instance.LoadScene("Game");
        // SceneLoader holds scene activation for a delay, so this event is raised while the
        // current scene is still active.
        StartOfRaceEvent(m_raceType);
    }

    private void SetDataForSingleRace(Syverix.Reward reward, int numberOfStage, int currentRaceNumber, int maxRaceNumber,
        int numberOfZone)
    {
        m_numberOfStage = numberOfStage;

        // Also loads m_listOfStages, which the difficulty lookup at the end of this method needs.
        SetPlayerYacht();

        // The enemy is built from the player's yacht with IsPlayer cleared; only its ID is
        // randomised for the stage.
        m_enemyYacht = new YachtControl(m_playerYacht);
        m_enemyYacht.IsPlayer = false;

        DataOfGame.Instance.EnemyYachtId = GetRandomYachtIdByNumberStage(numberOfStage);

        m_raceType = RaceType.Single;
        m_reward = reward;
        DataOfGame.Instance.NumberOfZone = numberOfZone;
        DataOfGame.Instance.OpenedMap = true;
        DataOfGame.Instance.TutorialStatus = TutorialStatus.Completed;
        DataOfGame.Instance.EnemyDifficulty = m_listOfStages.itemList[m_numberOfStage].singleDifficulties;
    }

    private void SetDataForCareerRace(Syverix.Reward reward, int numberOfEnemy, int numberOfStage)
    {
        m_numberOfEnemy = numberOfEnemy;
        m_numberOfStage = numberOfStage;

        // Player first: SetPlayerYacht loads m_listOfStages, which SetEnemyYacht indexes.
        SetPlayerYacht();
        SetEnemyYacht();

        m_raceType = RaceType.Career;
        m_reward = reward;

        // The first enemy of the first stage starts the game-start tutorial; every other career
        // race marks the tutorial completed.
        if (numberOfEnemy == 0 && numberOfStage == 0)
            DataOfGame.Instance.TutorialStatus = TutorialStatus.GameStartTutorial;
        else
            DataOfGame.Instance.TutorialStatus = TutorialStatus.Completed;

        DataOfGame.Instance.OpenedMap = true;
        DataOfGame.Instance.NumberOfZone = ProfileController.Instance.CareerNumberTotal;
    }

    public void SetDataForTutorialRace()
    {
        // GetYachtById writes the tutorial yacht's ID to both DataOfGame slots; the next lines
        // then replace them with fixed IDs, so this order must stay.
        m_playerYacht = GetYachtById(StaticManager.TUTORIAL_YACHT_ID, 1);
        m_enemyYacht = GetYachtById(StaticManager.TUTORIAL_YACHT_ID, 1);

        DataOfGame.Instance.PlayerYachtId = 9;
        DataOfGame.Instance.EnemyYachtId = 8;

        m_enemyYacht.IsPlayer = false;

        m_raceType = RaceType.Tutorial;

        DataOfGame.Instance.EnemyDifficulty = .3f;

        m_reward = new Syverix.Reward(StaticManager.TUTORIAL_REWARD, 0, 0, 0);

        DataOfGame.Instance.TutorialStatus = TutorialStatus.WavesTutorial;
        DataOfGame.Instance.OpenedMap = false;
    }

    private void SetPlayerYacht()
    {
        m_listOfStages = YachtController.Instance.GetListOfStage();

        var yachtPlayerId = ProfileController.Instance.CurrentYachtId;
        var yachtPlayer = YachtController.Instance.GetYachtById(yachtPlayerId);

        m_yachtPlayerClass = yachtPlayer.YachtClass;

        // Specification indices 0, 1 and 2 are mobility, armor and skill, and the profile's
        // upgrade list for this yacht ID uses the same order.
        var mobilityUpgradeValue = ProfileController.Instance.YachtsList[yachtPlayerId].specificationList[0];
        var mobility = yachtPlayer.Specification[0].GetValueByNumberOfUpgrade(mobilityUpgradeValue);

        var armorUpgradeValue = ProfileController.Instance.YachtsList[yachtPlayerId].specificationList[1];
        var armor = yachtPlayer.Specification[1].GetValueByNumberOfUpgrade(armorUpgradeValue);

        var skillUpgradeValue = ProfileController.Instance.YachtsList[yachtPlayerId].specificationList[2];
        var skill = yachtPlayer.Specification[2].GetValueByNumberOfUpgrade(skillUpgradeValue);

        DataOfGame.Instance.PlayerYachtId = yachtPlayerId;
        m_playerYacht = new YachtControl(mobility, armor, skill, true);

        float[] playerValue = {mobility, armor, skill};
        m_playerRating = StaticMethods.GetTotalRating(playerValue);
    }

    private void SetEnemyYacht()
    {
        // opponentsYachtsID, opponentsYachtsUpgrade and difficultyOfOpponents are parallel
        // per-stage arrays indexed by enemy number, so they need the same length.
        var yachtEnemyId = m_listOfStages.itemList[m_numberOfStage].opponentsYachtsID[m_numberOfEnemy];
        var yachtEnemy = YachtController.Instance.GetYachtById(yachtEnemyId);
        var mobilityUpgradeValue = m_listOfStages.itemList[m_numberOfStage].opponentsYachtsUpgrade[m_numberOfEnemy].upgrades[0];
        var mobility = yachtEnemy.Specification[0].GetValueByNumberOfUpgrade(mobilityUpgradeValue);

        var armorUpgradeValue = m_listOfStages.itemList[m_numberOfStage].opponentsYachtsUpgrade[m_numberOfEnemy].upgrades[1];
        var armor = yachtEnemy.Specification[1].GetValueByNumberOfUpgrade(armorUpgradeValue);

        var skillUpgradeValue = m_listOfStages.itemList[m_numberOfStage].opponentsYachtsUpgrade[m_numberOfEnemy].upgrades[2];
        var skill = yachtEnemy.Specification[2].GetValueByNumberOfUpgrade(skillUpgradeValue);

        DataOfGame.Instance.EnemyYachtId = yachtEnemyId;
        m_enemyYacht = new YachtControl(mobility, armor, skill, false);

        DataOfGame.Instance.EnemyDifficulty = m_listOfStages.itemList[m_numberOfStage].difficultyOfOpponents[m_numberOfEnemy];

        float[] enemyValue = { mobility, armor, skill };
        m_enemyRating = StaticMethods.GetTotalRating(enemyValue);
    }

    private int GetRandomYachtIdByNumberStage(int numberOfStage)
    {
        var yachtId = 0;

        // Each stage maps to three consecutive yacht IDs with an exclusive upper bound: stage 1
        // yields 3, 4 or 5, and a stage outside 0 to 4 yields 0.
        switch (numberOfStage)
        {
            case 0:
                yachtId = UnityEngine.Random.Range(0, 3);
                break;
            case 1:
                yachtId = UnityEngine.Random.Range(3, 6);
                break;
            case 2:
                yachtId = UnityEngine.Random.Range(6, 9);
                break;
            case 3:
                yachtId = UnityEngine.Random.Range(9, 12);
                break;
            case 4:
                yachtId = UnityEngine.Random.Range(12, 15);
                break;
        }

        return yachtId;
    }

    private YachtControl GetRandomYachtByClass(YachtClass yachtClass, int numberOfUpgrade)
    {
        // One upgrade level applies to all three stats, and the chosen ID goes to both DataOfGame
        // slots.
        var yacht = YachtController.Instance.GetRandomYachtByClass(yachtClass);

        DataOfGame.Instance.PlayerYachtId = yacht.ID;
        DataOfGame.Instance.EnemyYachtId = yacht.ID;


        var randomYachtMobility = yacht.Specification[0].GetValueByNumberOfUpgrade(numberOfUpgrade);
        var randomYachtArmor = yacht.Specification[1].GetValueByNumberOfUpgrade(numberOfUpgrade);
        var randomYachtSkill = yacht.Specification[2].GetValueByNumberOfUpgrade(numberOfUpgrade);

        return new YachtControl(randomYachtMobility, randomYachtArmor, randomYachtSkill, true);
    }

    private YachtControl GetYachtById(int yachtId, int numberOfUpgrade)
    {
        // Works like the random variant but for a given ID; the yacht is always marked as the
        // player's, so callers clear IsPlayer for an enemy.
        var yacht = YachtController.Instance.GetYachtById(yachtId);

        DataOfGame.Instance.PlayerYachtId = yacht.ID;
        DataOfGame.Instance.EnemyYachtId = yacht.ID;


        var mobility = yacht.Specification[0].GetValueByNumberOfUpgrade(numberOfUpgrade);
        var armor = yacht.Specification[1].GetValueByNumberOfUpgrade(numberOfUpgrade);
        var skill = yacht.Specification[2].GetValueByNumberOfUpgrade(numberOfUpgrade);

        return new YachtControl(mobility, armor, skill, true);
    }
}
