/*
 * Runs one race between the player yacht and an enemy yacht, as a scene singleton. Start sets up
 * the yachts, enemy difficulty, waves, timers and statistics, and enters BeforeStart. After a
 * 2-second timer it goes to the starting mini-game or straight to RaceStart; in the tutorial it
 * only raises ReadyForStartingGameEvent. RaceStart launches both yachts and plays a second
 * 2-second timer, after which Update switches to Race. From then on, each frame moves waves,
 * yachts and environment speed and detects overtakes. Lever events set the gas flag that the
 * player's Move reads, and FinishRace settles the winner, rewards and saving.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameControl : MonoBehaviour {
    /// <summary>
    /// Awake sets this from the first instance; any later instance logs an error and destroys its
    /// own game object.
    /// </summary>
    private static GameControl m_instance;

    /// <summary>
    /// Yacht parameters used only when no DataOfGame instance exists. The third is the factor by
    /// which YachtControl.UpdateSpeed multiplies acceleration while the pump jet runs.
    /// </summary>
    private const float MAX_SPEED_YACHT = 125.0f;
    private const float MAX_ACCELERATION_YACHT = 3.8f;
    private const float NITROUS_FOR_PUMP_JET = 2.0f;

    [SerializeField]
    private BoatControl m_boatControl;

    private GameStatistic m_gameStatistic;

    private WavesControl m_wavesControl;

    private YachtControl m_playerYacht;
    private YachtControl m_enemyYacht;

    private Timer m_timerToBeforeStart;

    /// <summary>
    /// Player speed as a percentage of StaticManagerGame.SPEED_MAX, recomputed on each Race frame
    /// by MovementOfEnvironment.
    /// </summary>
    private float m_environmentSpeedInPercentages;

    private RaceState m_raceState;

    /// <summary>
    /// When true, the race begins through StartStartingGameEvent; when false, RaceStart is called
    /// directly with None and 0. If DataOfGame exists, InitGame overwrites it from the tutorial
    /// status.
    /// </summary>
    private bool m_withStartingGame = true;
    public bool WithStartingGame
    {
        get
        {
            return m_withStartingGame;
        }
        set
        {
            m_withStartingGame = value;
        }
    }

    public float EnvironmentSpeedInPercentages
    {
        get
        {
            return m_environmentSpeedInPercentages;
        }
    }
    public YachtControl PlayerYacht
    {
        get
        {
            return m_playerYacht;
        }
    }
    public YachtControl EnemyYacht
    {
        get
        {
            return m_enemyYacht;
        }
    }

    public static GameControl Instance
    {
        get
        {
            return m_instance;
        }
    }

    /// <summary>
    /// Static events keep their subscribers beyond this instance until they are removed.
    /// StartStartingGameEvent, ReadyForStartingGameEvent, StartRaceEvent and FinishRaceEvent are
    /// invoked without a null check, so each needs a subscriber before it is raised.
    /// </summary>
    public static event GameControlDelegate StartGameEvent;
    public static event FinishGameControlDelegate FinishRaceEvent;
    public static event GameControlTutorialDelegate ReadyForStartingGameEvent;
    public static event GameControlTutorialDelegate StartStartingGameEvent;
    public static event StartRaceDelegate StartRaceEvent;
    public static event GameControlTutorialDelegate WavePassedTutorialEvent;
    public static event GameControlWaveResultDelegate WavePassed;
    public static event GameControlDelegate PlacesChanged;

    public RaceState RaceState
    {
        get
        {
            return m_raceState;
        }
        set
        {
            m_raceState = value;
        }
    }

    /// <summary>
    /// Passed to the player's Move on each Race frame. LeverArmControl.Gas sets it to true and Stop
    /// sets it to false.
    /// </summary>
    private bool m_pushOfLever = false;
    public bool PushOfLever
    {
        get
        {
            return m_pushOfLever;
        }
        set
        {
            m_pushOfLever = value;
        }
    }

    /// <summary>
    /// True until the first Race frame, which launches the start water object and starts
    /// environment spawning exactly once.
    /// </summary>
    private bool m_isStart = true;
    private bool m_isWin;

    public GameStatistic GameStatistic
    {
        get
        {
            return m_gameStatistic;
        }
    }

    public bool IsWin
    {
        get
        {
            return m_isWin;
        }
    }

    /// <summary>
    /// Tracks the order of the yachts so that Movement raises PlacesChanged only when the order
    /// flips. RaceStart sets it from the distances; with both at 0, as ResetDistance leaves them,
    /// it becomes false.
    /// </summary>
    private bool m_isPlayerBehind = true;

    /// <summary>
    /// These subscriptions follow the enabled state, whereas the currency handler is added in
    /// InitGame and removed in OnDestroy.
    /// </summary>
    private void OnEnable()
    {
        LeverArmControl.Gas += Gas;
        LeverArmControl.Stop += Stop;
        PumpJet.PumpJetUsed += PumpJetOn;
    }

    private void OnDisable()
    {
        LeverArmControl.Gas -= Gas;
        LeverArmControl.Stop -= Stop;
        PumpJet.PumpJetUsed -= PumpJetOn;
    }

    private void OnDestroy()
    {
        ProfileModel.CurrencyChangedEvent -= TestEvent;
    }
    

    void Awake()
    {
        // Requests 60 frames per second, which sets the usual Time.deltaTime step for the movement
        // code.
        Application.targetFrameRate = 60;

        int numberOfStage = 0;

        // Without DataOfGame, localization loading is skipped, and InitGame and InitYachts fall
        // back to built-in defaults.
        if (DataOfGame.Instance != null) {
           LocalizationManager.Instance.LoadLocalizedText(DataOfGame.Instance.CurrentLanguage);
           numberOfStage = DataOfGame.Instance.NumberOfStage;
        }
        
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

    private void Start () {
        InitGame();
    }
	
	private void Update () {
        if (m_raceState == RaceState.BeforeStart)
        {
            // Once the 2-second timer reports done, it is stopped so this hand-off runs once. The
            // tutorial only raises ReadyForStartingGameEvent and does not call
            // StartStartingGameOrRace here.
            if (m_timerToBeforeStart.Launch())
            {
                m_timerToBeforeStart.Stop();
                if (m_isTutorial) {
                    ReadyForStartingGameEvent.Invoke(m_isTutorial);
                }
                else {

                    StartStartingGameOrRace();
                }
            }
        }

        if (m_raceState == RaceState.Race)        {
            Movement();

            if (m_isStart)
            {
                WaterObjects.Instance.Launch(TypeOfWaterObjects.Start);
                m_isStart = false;
                EnvironmentControlNew.Instance.StartSpawningAllObjects();
            }

            // FinishLaunch sets isFinish, so the finish object is launched and the time scale
            // lowered only once. FinishRace is public and is not called from this class.
            if (!isFinish)
            {
                FinishLaunch();

            }
            
        }
        // This check runs in every state. The timer is stopped at creation and played by
        // RaceStart, so 2 s after the start the state becomes Race and the timer stops again.
        if (m_timerForStartDelay.Launch())
        {
            m_raceState = RaceState.Race;
            m_timerForStartDelay.Stop();
        }
    }


    /// <summary>
    /// Called from StartStartingGameOrRace when the starting mini-game is enabled.
    /// </summary>
    public void StartStartingGame()
    {
        StartStartingGameEvent.Invoke(m_isTutorial);
    }
    /// <summary>
    /// Launches both yachts. In the tutorial the player always gets an Awesome start with result
    /// 1.0, whatever was passed, while the statistic still stores the passed type. The enemy's
    /// start comes from EnemyControl. A start type of None shows no start notification. Playing the
    /// delay timer makes Update enter Race 2 s later.
    /// </summary>
    public void RaceStart(TypeOfPushNotification typeStatusOfStart, float result)
    {
        m_gameStatistic.StartResult = typeStatusOfStart;
        if (m_isTutorial)
        {
            m_playerYacht.StartOfYacht(TypeOfPushNotification.Awesome, 1.0f);
        }
        else
        {
            m_playerYacht.StartOfYacht(typeStatusOfStart, result);
        }
        float enemyStartResult;
        TypeOfPushNotification enemyStartNotification = EnemyControl.Instance.GetStartNotification(m_isTutorial, out enemyStartResult);
        m_enemyYacht.StartOfYacht(enemyStartNotification, enemyStartResult);
        m_boatControl.StartOfYacht(typeStatusOfStart);
        EnemyControl.Instance.StartRace(enemyStartNotification);
        if (typeStatusOfStart != TypeOfPushNotification.None)
        {
            GameUI.Instance.WavePartResultNotification.ShowStartingGameResult(typeStatusOfStart);
        }
        StartRaceEvent.Invoke(m_isTutorial, typeStatusOfStart);
        m_timerForStartDelay.Play();

        // Records the initial order for overtake detection in Movement.
        m_isPlayerBehind = PlayerYacht.Distance < EnemyYacht.Distance;
    }

    /// <summary>
    /// Receives one notification and one result per wave part, matched by index. It recomputes the
    /// player's acceleration rate, counts the wave in the statistics, lets EnemyControl handle the
    /// enemy's wave, and broadcasts both notification arrays, for example to SmartEnemyControl.
    /// </summary>
    public void AfterWavePassed(TypeOfPushNotification[] notifications, float[] waveResults)
    {
        m_playerYacht.WaveCollision(notifications, waveResults);
        m_gameStatistic.WavePassed(notifications);
        TypeOfPushNotification[] enemyNotifications = EnemyControl.Instance.WaveCollision(m_isTutorial);
        if (WavePassed != null)
        {
            WavePassed.Invoke(notifications, enemyNotifications);
        }
        if (WavePassedTutorialEvent != null)
        {
            WavePassedTutorialEvent.Invoke(m_isTutorial);
        }
    }
    public void PumpJetOff()
    {
        m_pumpJetParticle.Stop();
    }

    /// <summary>
    /// A win needs a strictly smaller player race time. The second FinishRaceEvent argument is
    /// false when there is no DataOfGame or the tutorial is completed, and true otherwise.
    /// </summary>
    public void FinishRace()
    {
        m_raceState = RaceState.Finish;
        m_isWin = GetStatusOfRace();

        if (DataOfGame.Instance == null || DataOfGame.Instance.TutorialStatus == TutorialStatus.Completed) {
            FinishRaceEvent.Invoke(m_isWin, false);
        }
        else {
            FinishRaceEvent.Invoke(m_isWin, true);
        }

        if (DataOfGame.Instance != null && DataOfGame.Instance.RaceType == RaceType.Career) {
            // Career races store 1 on a win and 2 on a loss.
            ProfileController.Instance.IsShowResultCareerDialog = (m_isWin) ? 1 : 2;
        }

        if (m_isWin)
        {
            // On a win, SetFinishTime adds the time the enemy would need to cover its remaining
            // distance at its current speed.
            m_enemyYacht.SetFinishTime();
            if (DataOfGame.Instance != null)
            {
                if (DataOfGame.Instance.RaceType == RaceType.Career)
                {
                    ProfileController.Instance.CompleteRaceCareer();
                    ProfileController.Instance.InitNewZone(ProfileController.Instance.CareerNumberTotal - 1, UnbiasedTime.Instance.Now());
                }
                if (DataOfGame.Instance.RaceType == RaceType.Single)
                {
                    ProfileController.Instance.CompleteSingleRace(DataOfGame.Instance.NumberOfZone);
                }
                ProfileController.Instance.AddReputationValue(DataOfGame.Instance.Reward.ValueReputation);
                ProfileController.Instance.AddCurrency(DataOfGame.Instance.Reward.ValueSoftCurrency, CurrencyType.Soft, true);
                ProfileController.Instance.AddExperience(DataOfGame.Instance.Reward.ValueExperience);
            }
        }
        // The difference is enemy time minus player time, so it is positive when the player is
        // faster. The profile is saved whether or not the player won.
        m_gameStatistic.SetTimeDifference(m_playerYacht.RaceTime, m_enemyYacht.RaceTime);
        ProfileController.Instance.Save();
    }

    public void StartStartingGameOrRace()
    {
        if (m_withStartingGame)
        {
            StartStartingGame();

        }
        else
        {
            RaceStart(TypeOfPushNotification.None, 0.0f);
        }
    }

    /// <summary>
    /// Runs before the first Update. The tutorial status decides m_isTutorial, and the starting
    /// mini-game is used only when the tutorial is completed or at GameStartTutorial. Without
    /// DataOfGame, m_withStartingGame keeps its default of true and the enemy difficulty is 0.6.
    /// </summary>
    private void InitGame()
    {
        m_raceState = RaceState.BeforeStart;
        if (DataOfGame.Instance != null) {
            TutorialStatus tutorialStatus = DataOfGame.Instance.TutorialStatus;
            m_isTutorial = (tutorialStatus != TutorialStatus.Completed) ? true : false;

            if (tutorialStatus == TutorialStatus.Completed || tutorialStatus == TutorialStatus.GameStartTutorial) {
                m_withStartingGame = true;
            } else {
                m_withStartingGame = false;
            }
        } else {
            m_isTutorial = false;
        }
        m_pauseButton.SetActive(!m_isTutorial);
        InitYachts();
        // This runs after InitYachts so that whichever yacht objects are used start at distance 0.
        ResetDistance();
        if (DataOfGame.Instance == null)
        {
            EnemyControl.Instance.SetDifficulty(0.6f);
        }
        else
        {
            EnemyControl.Instance.SetDifficulty(DataOfGame.Instance.EnemyDifficulty);
        }

        m_wavesControl = new WavesControl();
        // Both timers last 2 s. The start-delay timer is stopped at once, so it does nothing in
        // Update until RaceStart plays it.
        m_timerToBeforeStart = new Timer(2.0f, false);
        m_timerForStartDelay = new Timer(2.0f, false);
        m_timerForStartDelay.Stop();

        m_gameStatistic = new GameStatistic();

        if (StartGameEvent != null)
        {
            StartGameEvent.Invoke();
        }

        // Subscribes a handler that does nothing; OnDestroy removes it.
        ProfileModel.CurrencyChangedEvent += TestEvent;
    }

    private void TestEvent(int i, int s) {
    }


            
    private void InitYachts()
    {
        if (DataOfGame.Instance == null)
        {
            m_playerYacht = new YachtControl(MAX_SPEED_YACHT, MAX_ACCELERATION_YACHT, NITROUS_FOR_PUMP_JET);
            m_enemyYacht = new YachtControl(MAX_SPEED_YACHT, MAX_ACCELERATION_YACHT, NITROUS_FOR_PUMP_JET, false);
        }
        else
        {
            m_playerYacht = DataOfGame.Instance.PlayerYacht;
            m_enemyYacht = DataOfGame.Instance.EnemyYacht;
            EnemyControl.Instance.SetSpriteById(DataOfGame.Instance.EnemyYachtId);
            SetPlayerYachtSpriteById(DataOfGame.Instance.PlayerYachtId);
        }
    }

    /// <summary>
    /// Loads the sprite from Resources at YACHT_SPRITE_PATH followed by the id; Resources.Load
    /// gives null if nothing is found there.
    /// </summary>
    private void SetPlayerYachtSpriteById(int yachtID) {
        m_playerYachtSprite.sprite = Resources.Load<Sprite>(StaticManager.YACHT_SPRITE_PATH + yachtID);
    }

    /// <summary>
    /// Per frame, waves are first checked against the player's distance from the previous frame.
    /// Then both yachts move, the environment speed uses the player's new speed, and finally the
    /// new distances are compared.
    /// </summary>
    private void Movement()
    {

        MovementOfWaves();

        MovementOfPlayer();
        MovementOfEnemy();

        MovementOfEnvironment();

        // Detects an overtake in either direction. Equal distances count as not behind, as at the
        // start, so they end a trailing player's place once and do not flip the flag back.
        bool isPlaceChanged = (m_isPlayerBehind) && PlayerYacht.Distance >= EnemyYacht.Distance || (!m_isPlayerBehind) && PlayerYacht.Distance < EnemyYacht.Distance;
        if (isPlaceChanged)
        {
            TrySendPlaceChangedEvent();
        }        
    }

    private void TrySendPlaceChangedEvent() {
        if (PlacesChanged != null)
        {
            PlacesChanged.Invoke();
        }
        // Flipping the flag means the next PlacesChanged comes only after the order reverses
        // again.
        m_isPlayerBehind = !m_isPlayerBehind;
    }

    private void MovementOfWaves()
    {
        m_wavesControl.MoveWaves();
    }
    private void MovementOfEnvironment()
    {
        // For example, a converted speed of 60 with a SPEED_MAX of 120 gives 100 × 60 / 120 = 50.
        m_environmentSpeedInPercentages = 100.0f * (StaticManagerGame.GetSpeedConvertedToKilometersPerHour(m_playerYacht.SpeedCurrent) / StaticManagerGame.SPEED_MAX);
    }

    private void MovementOfPlayer()
    {
        m_playerYacht.Move(Time.deltaTime, m_pushOfLever);
        m_gameStatistic.CheckMaxSpeed(m_playerYacht.SpeedCurrent);
    }

    private void MovementOfEnemy()
    {
        // Move's lever parameter defaults to true, so the enemy never releases the lever.
        m_enemyYacht.Move(Time.deltaTime);
    }

    private void FinishLaunch()
    {
        // Only the player's distance triggers the finish. Setting Time.timeScale to 0.6 scales
        // Time.deltaTime and so slows all movement updates.
        if (m_playerYacht.Distance >= StaticManagerGame.DISTANCE_OF_RACE)
        {
            WaterObjects.Instance.Launch(TypeOfWaterObjects.Finish);
            isFinish = true;
            Time.timeScale = 0.6f;
        }
    }

    /// <summary>
    /// Equal race times count as a loss.
    /// </summary>
    private bool GetStatusOfRace() {
        if (m_playerYacht.RaceTime - m_enemyYacht.RaceTime < 0) {
            return true;
        }
        return false;
    }

    private void ResetDistance()
    {
        m_playerYacht.Distance = 0.0f;
        m_enemyYacht.Distance = 0.0f;
    }

    #region Player Control

    private void Gas()
    {
        m_pushOfLever = true;
    }

    private void Stop()
    {
        m_pushOfLever = false;
    }

    /// <summary>
    /// Starts the player's pump-jet timer and effects; YachtControl calls PumpJetOff when that
    /// timer ends.
    /// </summary>
    private void PumpJetOn()
    {
        m_playerYacht.PumpJetOn();
        m_pumpJetParticle.Play();
        m_boatControl.PumpJetOn();
    }

    [SerializeField]
    UnityEngine.SpriteRenderer m_playerYachtSprite;

    [SerializeField]
    private ParticleSystem m_pumpJetParticle;

    [SerializeField]
    private GameObject m_pauseButton;

    private bool isFinish;
    private Timer m_timerForStartDelay;

    private void FinishTutorialRace()
    {
    }
    #endregion

    public delegate void FinishGameControlDelegate(bool isPlayerWin, bool isCareer);
    public delegate void GameControlDelegate();
    public delegate void GameControlTutorialDelegate(bool isTutorial);
    public delegate void GameControlWaveResultDelegate(TypeOfPushNotification[] playerNotifications, TypeOfPushNotification[] enemyNotifications);
    public delegate void StartRaceDelegate(bool isTutorial, TypeOfPushNotification typeOfStart);

    private bool m_isTutorial;
}
