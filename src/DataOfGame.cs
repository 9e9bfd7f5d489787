/*
 * Holds per-session game state that screens share, such as the player and enemy yachts, the race
 * and tutorial settings, the selected stage, enemy and zone, the map-open flag and the language.
 * Every property reads and writes its field directly with no validation. Awake registers the first
 * instance, and other code reaches it through the static Instance.
 */
using UnityEngine;

/// <summary>
/// Класс для хранения данных об игре.
/// </summary>
public class DataOfGame : MonoBehaviour {
    /// <summary>
    /// Свойство игрока.
    /// </summary>
    private YachtControl m_playerYacht;
    /// <summary>
    /// Свойство противника.
    /// </summary>
    private YachtControl m_enemyYacht;
    /// <summary>
    /// Свойство id яхты игрока.
    /// </summary>
    private int m_playerYachtId;
    /// <summary>
    /// Свойство id яхты противника.
    /// </summary>
    private int m_enemyYachtId;
    /// <summary>
    /// Свойство сложности противника.
    /// </summary>
    private float m_enemyDifficulty;
    private Syverix.Reward m_reward;
    private RaceType m_raceType;
    private TutorialStatus m_tutorialStatus;
    /// <summary>
    /// Null until the first DataOfGame runs Awake, so reading Instance before that returns null.
    /// </summary>
    private static DataOfGame m_instance;
    private bool m_openedMap;
    /// <summary>
    /// Stage, enemy and zone numbers are plain ints with no range check; callers must keep them
    /// within their own tables.
    /// </summary>
    private int m_numberOfStage;
    private int m_numberOfEnemy;
    private int m_numberOfZone;

    /// <summary>
    /// Stays "en" until a caller sets another language code.
    /// </summary>
    private string m_currentLanguage = "en";

    /// <summary>
    /// Инициализация свойств.
    /// </summary>
    public static DataOfGame Instance {
        get {
            return m_instance;
        }
    }
    public YachtControl PlayerYacht {
        get {
            return m_playerYacht;
        }
        set {
            m_playerYacht = value;
        }
    }

    public YachtControl EnemyYacht {
        get {
            return m_enemyYacht;
        }
        set {
            m_enemyYacht = value;
        }
    }

    public Syverix.Reward Reward {
        get {
            return m_reward;
        }
        set {
            m_reward = value;
        }
    }

    public float EnemyDifficulty {
        get {
            return m_enemyDifficulty;
        }
        set {
            m_enemyDifficulty = value;
        }
    }

    public RaceType RaceType {
        get {
            return m_raceType;
        }
        set {
            m_raceType = value;
        }
    }

    public TutorialStatus TutorialStatus {
        get {
            return m_tutorialStatus;
        }
        set {
            m_tutorialStatus = value;
        }
    }

    public int NumberOfStage {
        get {
            return m_numberOfStage;
        }
        set {
            m_numberOfStage = value;
        }
    }

    public int NumberOfEnemy {
        get {
            return m_numberOfEnemy;
        }
        set {
            m_numberOfEnemy = value;
        }
    }

    public int NumberOfZone {
        get {
            return m_numberOfZone;
        }
        set {
            m_numberOfZone = value;
        }
    }

    /// <summary>
    /// ScreenController.Init reads this after setting up the screens and reopens the map when it is
    /// true.
    /// </summary>
    public bool OpenedMap {
        get {
            return m_openedMap;
        }
        set {
            m_openedMap = value;
        }
    }

    public int PlayerYachtId {
        get {
            return m_playerYachtId;
        }
        set {
            m_playerYachtId = value;
        }
    }

    public int EnemyYachtId {
        get {
            return m_enemyYachtId;
        }
        set {
            m_enemyYachtId = value;
        }
    }

    public string CurrentLanguage {
        get {
            return m_currentLanguage;
        }
        set {
            m_currentLanguage = value;
        }
    }

    /// <summary>
    /// A second instance logs an error and destroys its whole GameObject, including any other
    /// components on it. The first instance stays registered.
    /// </summary>
    private void Awake()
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
}
