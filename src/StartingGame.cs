/*
 * Runs a timed start minigame. A sector rotates around a dial and shrinks, and the player holds
 * the gas lever to turn a yacht icon after it. When m_timer.Launch returns true, the icon's
 * position inside or outside the sector decides an Awesome or Late start, which goes to
 * GameControl.RaceStart with a result between 0 and 1. GameControl.StartStartingGameEvent begins a
 * round, LeverArmControl's Gas and Stop set the press flag, and Update advances everything each
 * frame. In a tutorial round the countdown waits until the icon is held in the sector, and then
 * the sector speed is recomputed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StartingGame : MonoBehaviour
{

    #region Fields

    [SerializeField]
    private GameObject m_parent;
    [SerializeField]
    private Transform m_zonaParent;

    [SerializeField]
    private Transform m_zonaTransfrom;
    [SerializeField]
    private Image m_zonaImage;
    [SerializeField]
    private Transform m_yacht;
    [SerializeField]
    private Text m_centerCircleText;

    [SerializeField]
    private Image m_lineImage;
    [SerializeField]
    private Color m_goodColor;
    [SerializeField]
    private Color m_badColor;

    [SerializeField]
    [Range(0f, 2f)]
    private float m_minSectorScaleX;
    [SerializeField]
    [Range(0f, 2f)]
    private float m_maxSectorScaleX;

    private bool m_isPress;
    /// <summary>
    /// The round countdown, created again in each StartStartingGame call with
    /// m_timeForStartingGame.
    /// </summary>
    private Timer m_timer;
    private Timer m_beInSectorTimer;
    private float m_yachtSpeed;
    private float m_sectorSpeed;
    private float m_speedOfChangingScale;
    private bool m_isActive;
    private bool m_isStarted;
    /// <summary>
    /// The sector's half-width in degrees, which is 22 times the sector's x scale. A scale of 1.5
    /// gives 33 degrees on either side.
    /// </summary>
    private float m_currentZonaAngle;

    private float m_timeForStartingGame;
    private TypeOfPushNotification m_typeOfStart;

    private const float TIME_TO_BE_IN_SECTOR_IN_TUTORIAL = 2.0f;
    private const float TIME_FOR_STARTING_GAME_MIN = 2.8f;
    private const float TIME_FOR_STARTING_GAME_MAX = 4.5f;
    private const float ANGLE_OF_SECTOR_IN_SCALE_ONE = 22.0f;
    private const float START_ANGLE_OF_SECTOR = 55.0f;

    /// <summary>
    /// The last hint direction sent. A new slow or fast hint is sent only when this changes while
    /// the icon is outside the sector.
    /// </summary>
    private bool m_isSlower = true;
    private bool m_isYachtIconInSector;
    /// <summary>
    /// When false, the countdown and the sector shrink are held back until the tutorial hold
    /// succeeds.
    /// </summary>
    private bool m_tutorialCompleted = true;

    #endregion


    #region Public Delegates

    public delegate void StartingGameDelegate(bool isTutorial);
    public delegate void StartingGameTutorialDelegate();
    public delegate void StartingGameTutorialTextDelegate(string s);

    #endregion


    #region Public Events

    public static event StartingGameTutorialDelegate PlayerHoldYachtInSectorForTime;
    public static event StartingGameTutorialDelegate PlayerHoldYachtInSector;
    public static event StartingGameTutorialDelegate PlayerHoldYachtOutOfSector;
    public static event StartingGameTutorialTextDelegate ChangeOutSectorStateEvent;
    public static event StartingGameDelegate FirstStartingGameFinished;

    #endregion



    #region Public Fields

    /// <summary>
    /// Written by IsYachtIconInSector every frame, and passed to RaceStart when the round ends.
    /// </summary>
    public float startingGameResult;

    #endregion

    private void OnEnable()
    {
        GameControl.StartStartingGameEvent += StartStartingGame;
        LeverArmControl.Gas += Gas;
        LeverArmControl.Stop += Stop;
    }
    private void OnDisable()
    {
        // Gas and Stop are removed here as well as when the round finishes.
        GameControl.StartStartingGameEvent -= StartStartingGame;
        LeverArmControl.Gas -= Gas;
        LeverArmControl.Stop -= Stop;
    }
    private void Start()
    {
        // Chosen once for this component, between 2.8 and 4.5 seconds, and reused by every round
        // it runs.
        m_timeForStartingGame = UnityEngine.Random.Range(TIME_FOR_STARTING_GAME_MIN, TIME_FOR_STARTING_GAME_MAX);
    }
    
    private void Update()
    {
        if (m_isStarted)
        {
            // The enter and leave events fire only when the state differs from last frame.
            bool isYachtIconInSector = IsYachtIconInSector(out startingGameResult);
            if (isYachtIconInSector != m_isYachtIconInSector)
            {
                
                if (isYachtIconInSector)
                {
                    if (PlayerHoldYachtInSector != null)
                        PlayerHoldYachtInSector();
                }
                else
                {
                    if (PlayerHoldYachtOutOfSector != null)
                    {
                        PlayerHoldYachtOutOfSector();
                        TrySendChangeCenterTextEvent();
                    }
                }
            }
            m_isYachtIconInSector = isYachtIconInSector;

            if (m_tutorialCompleted)
            {
                if (m_timer.Launch())
                {
                    // Awesome needs the icon inside the sector on the final frame. Any other
                    // position counts as Late.
                    if (m_isYachtIconInSector)
                        m_typeOfStart = TypeOfPushNotification.Awesome;
                    else
                        m_typeOfStart = TypeOfPushNotification.Late;
                    m_timer.Stop();
                    m_isActive = false;
                    SetActivePanel(m_isActive);
                    IsYachtIconInSector(out startingGameResult);
                    GameControl.Instance.RaceStart(m_typeOfStart, startingGameResult);
                    if (FirstStartingGameFinished != null)
                        FirstStartingGameFinished(DataOfGame.Instance.TutorialStatus == TutorialStatus.Completed ? false : true);
                    // Lever input no longer reaches m_isPress until OnEnable subscribes again.
                    LeverArmControl.Gas -= Gas;
                    LeverArmControl.Stop -= Stop;
                }
                else
                {
                    // The angle uses the scale from before this frame's shrink, so the hit test
                    // trails the drawn sector by one frame.
                    m_currentZonaAngle = ANGLE_OF_SECTOR_IN_SCALE_ONE * m_zonaTransfrom.localScale.x;
                    // Scale shrinks linearly from max to min over m_timeForStartingGame, e.g.
                    // 1.5 to 0.5 over 4 s is 0.25 per second.
                    m_zonaTransfrom.localScale = new Vector3(m_zonaTransfrom.localScale.x - m_speedOfChangingScale * Time.deltaTime, 1);
                }
            }

            if (m_isActive)
            {
                // The sector's z falls at m_sectorSpeed. For a 4 s round that is 305 / 4 = 76.25
                // degrees per second.
                m_zonaParent.rotation = Quaternion.Euler(0, 0, m_zonaParent.rotation.eulerAngles.z - Time.deltaTime * m_sectorSpeed);
                if (m_tutorialCompleted)
                    m_centerCircleText.text = m_timer.CurrentTime.ToString("0.0");
                // Holding gas turns the yacht at 1.6 times its speed so it gains on the sector.
                // Releasing drops it to half the sector speed, so the sector pulls ahead.
                if (m_isPress)
                    m_yacht.rotation = Quaternion.Euler(0, 0, m_yacht.rotation.eulerAngles.z - Time.deltaTime * m_yachtSpeed * 1.6f);
                else
                    m_yacht.rotation = Quaternion.Euler(0, 0, m_yacht.rotation.eulerAngles.z - Time.deltaTime * m_sectorSpeed * 0.5f);
            }
            m_zonaImage.color = m_isYachtIconInSector ? m_goodColor : m_badColor;
            if(!m_tutorialCompleted)
            {
                // Leaving the sector restarts the two-second hold, so the time in the sector must
                // be unbroken.
                if (m_isYachtIconInSector)
                {
                    if (m_beInSectorTimer.Launch())
                    {
                        // Completion also needs the yacht still in its first half turn, with z
                        // between 359 and 180.
                        if (m_yacht.rotation.eulerAngles.z >= 180.0f)
                        {
                            m_lineImage.enabled = true;
                            m_beInSectorTimer.Stop();
                            m_tutorialCompleted = true;
                            // The expression reduces to the yacht's z minus half the minimum
                            // sector angle, spread over the round time. With z at 270, a minimum
                            // scale of 0.5 and 4 s, that is (270 - 5.5) / 4 ≈ 66.1 degrees per
                            // second. m_yachtSpeed keeps its old value.
                            m_sectorSpeed = Mathf.Abs((360 - (360 - m_yacht.rotation.eulerAngles.z) - ANGLE_OF_SECTOR_IN_SCALE_ONE * m_minSectorScaleX / 2.0f) / m_timeForStartingGame);
                            PlayerHoldYachtInSectorForTime();
                        }
                        
                    }
                }
                else
                    m_beInSectorTimer.Restart();
            }
        }
    }

    /// <summary>
    /// Shows the panel, sets the yacht to 359 degrees, starts the tutorial hold timer in a tutorial
    /// round and sends the starting slow hint. StartStartingGame calls it last.
    /// </summary>
    public void StartGame()
    {
        m_isActive = true;
        SetActivePanel(m_isActive);
        m_yacht.rotation = Quaternion.Euler(0, 0, 359.0f);
        if (!m_tutorialCompleted)
        {
            m_beInSectorTimer.Play();
        }
        m_isSlower = true;
        TrySendChangeCenterTextEvent();
    }
    
    private void StartStartingGame(bool isTutorial)
    {
        // Tutorial rounds hide the line and need a 2 s hold in the sector before the countdown
        // runs.
        m_lineImage.enabled = !isTutorial;
        if (isTutorial)
        {
            m_beInSectorTimer = new Timer(TIME_TO_BE_IN_SECTOR_IN_TUTORIAL);
            m_tutorialCompleted = false;
        }

        m_timer = new Timer(m_timeForStartingGame);
        // The sector and the yacht both start at 305 degrees over the round time. A 3.05 s round
        // gives 100 degrees per second, and the scale falls from max to min over the same time.
        m_sectorSpeed = 305.0f / m_timeForStartingGame;
        m_yachtSpeed = m_sectorSpeed;
        m_speedOfChangingScale = (m_maxSectorScaleX - m_minSectorScaleX) / m_timeForStartingGame;
        
        m_isStarted = true;

        m_centerCircleText.text = string.Empty;
        m_zonaTransfrom.localScale = new Vector3(m_maxSectorScaleX, 1);
        m_currentZonaAngle = ANGLE_OF_SECTOR_IN_SCALE_ONE * m_zonaTransfrom.localScale.x;
        StartGame();
    }
    
    private void SetActivePanel(bool isActive)
    {
        m_parent.SetActive(isActive);
    }

    private void Gas()
    {
        m_isPress = true;
    }
    private void Stop()
    {
        m_isPress = false;
    }

    private void TrySendChangeCenterTextEvent()
    {

        // Sends the localized slow or fast hint that matches m_isSlower, but only when a listener
        // is subscribed.
        if (ChangeOutSectorStateEvent != null)
            ChangeOutSectorStateEvent(m_isSlower ? LocalizationManager.Instance.GetLocalizedValue("slow_starting_game") : LocalizationManager.Instance.GetLocalizedValue("fast_starting_game"));
    }

    /*
     * Result > [0, 1]
     * 0.0 => ИКОНКА НА ПОЛОВИНЕ СЕКТОРА
     * 1.0 => ИКОНКА НАХОДИТЬСЯ НА КРАЮ СЕКТОРА
     */
    private bool IsYachtIconInSector(out float result)
    {
        bool isIn = false;
        // r is the yacht's z minus the sector's z, both between 0 and 360. The icon is inside when
        // the difference is within m_currentZonaAngle of 180. A yacht at 300 and a sector at 110
        // with an angle of 20 give 190, which is inside.
        float r = m_yacht.rotation.eulerAngles.z - m_zonaParent.rotation.eulerAngles.z;
        bool isSlower = !m_isSlower;
        if (r >= 0)
        {
            isIn = m_yacht.rotation.eulerAngles.z - m_zonaParent.rotation.eulerAngles.z <= 180 + m_currentZonaAngle && m_yacht.rotation.eulerAngles.z - m_zonaParent.rotation.eulerAngles.z >= 180- m_currentZonaAngle;
            // The result depends only on the yacht's z. With an angle of 20 and z at 350, it is
            // (20 - 10) / 20 = 0.5.
            result = Mathf.Clamp((m_currentZonaAngle - (360 - m_yacht.rotation.eulerAngles.z)) / m_currentZonaAngle, 0, 1);
            isSlower = (r >= 180 - m_currentZonaAngle);
        }
        else
        {
            isIn = m_zonaParent.rotation.eulerAngles.z - m_yacht.rotation.eulerAngles.z <= 180 + m_currentZonaAngle && m_zonaParent.rotation.eulerAngles.z - m_yacht.rotation.eulerAngles.z >= 180 - m_currentZonaAngle;
            // Here the yacht's z is the distance itself. A z of 5 with an angle of 20 gives (20 -
            // 5) / 20 = 0.75.
            result = Mathf.Clamp((m_currentZonaAngle - m_yacht.rotation.eulerAngles.z) / m_currentZonaAngle, 0, 1);
            isSlower = (r >= -180 + m_currentZonaAngle);
        }
        
        // The hint changes only while the icon is outside, so the text does not flip as the icon
        // crosses the sector.
        if (m_isSlower != isSlower && !isIn)
        {
            m_isSlower = isSlower;
            TrySendChangeCenterTextEvent();
        }
        return isIn;
    }
}
