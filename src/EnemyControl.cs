/*
 * Runs the opponent yacht as a scene singleton. It draws result grades for the start and for each
 * wave from difficulty weights and reports them, with numeric results, to
 * GameControl.Instance.EnemyYacht. Each frame of the race it slides the sprite by its lead over
 * the player, and it fires one pump-jet boost at a random fraction of the race. SetDifficulty
 * should run before any grading, because the weights start at zero. In test mode the numeric
 * results come in order from a serialized preset instead of at random.
 */
using UnityEngine;

public class EnemyControl : MonoBehaviour
{
    [SerializeField]
    private bool m_isTestSmartEnemy;
    [SerializeField]
    private int m_testSmartEnemyPresetIndex;
    [SerializeField]
    private EnemyResultsPreset[] m_testEnemyResultsPresets;
    [SerializeField]
    private BoatControl m_boatControl;
    [SerializeField]
    private SpriteRenderer m_yachtSprite;
    [SerializeField]
    private ParticleSystem m_pumpJetParticle;
    private float m_distanceBetweenYachts;
    private Transform m_transform;
    private static EnemyControl m_instance;
    private bool m_isStart = true;
    private const float FORWARD_POSITION = 30;
    private const float CENTER_POSITION = 5;
    private const float MAX_DISTANCE_BETWEEN_YACHTS = 15;
    /// <summary>
    /// Weights for the first three values Enum.GetValues returns for TypeOfPushNotification, filled
    /// by SetDifficulty.
    /// </summary>
    private float[] m_chancesOfDifficulty = new float[3];
    private float m_launchDistanceOfPumpJet;
    private bool m_isUsePumpJet;
    private int m_numberOfPassedWave;
    /// <summary>
    /// Read position in the current test preset; it advances two per wave and is never reset.
    /// </summary>
    private int m_testPresetCurrentResultIndex;

    public static EnemyControl Instance
    {
        get
        {
            return m_instance;
        }
    }

    private void Awake()
    {
        // A later instance destroys itself and the first one stays registered.
        if (m_instance != null)
        {
            Debug.LogError("Dublication of Singleton");
            Destroy(gameObject);
            return;
        }

        m_instance = this;
    }

    private void Start()
    {
        m_transform = transform;
        // Fraction of the race at which the boost fires, e.g. 0.4 of a 500 distance fires at 200.
        m_launchDistanceOfPumpJet = Random.Range(0.05f, 0.8f);
    }

    private void Update()
    {
        // Movement and boost only run during the race and stop once either yacht reaches the race
        // distance.
        if (GameControl.Instance.RaceState == RaceState.Race && GameControl.Instance.EnemyYacht.Distance < StaticManagerGame.DISTANCE_OF_RACE && GameControl.Instance.PlayerYacht.Distance < StaticManagerGame.DISTANCE_OF_RACE)
        {
            MoveOnScreen();
            PumpJetOn();
        }
    }

    public void SetDifficulty(float enemyDifficulty)
    {
        m_chancesOfDifficulty[0] = enemyDifficulty;
        // Example: 0.6 gives weights 0.6, 0.2 and 0.2; the rest is split evenly, so an input in
        // 0..1 yields weights that sum to 1.
        float anotherChances = (1 - enemyDifficulty) / 2;
        m_chancesOfDifficulty[1] = anotherChances;
        m_chancesOfDifficulty[2] = anotherChances;
    }

    public TypeOfPushNotification[] WaveCollision(bool isTutorial)
    {
        TypeOfPushNotification[] typeOfNotifications = new TypeOfPushNotification[2];
        float[] results = new float[2];
        if (isTutorial == false)
        {
            // The drawn index is 0 to 2, so only the first three enum values can be graded here.
            typeOfNotifications[0] = (TypeOfPushNotification)System.Enum.GetValues(typeof(TypeOfPushNotification)).GetValue(GetRandomIndexByChances(m_chancesOfDifficulty));
            typeOfNotifications[1] = (TypeOfPushNotification)System.Enum.GetValues(typeof(TypeOfPushNotification)).GetValue(GetRandomIndexByChances(m_chancesOfDifficulty));
            for (int i = 0; i < typeOfNotifications.Length; i++)
            {
                if (m_isTestSmartEnemy)
                {
                    // Each wave uses two consecutive preset entries, so the results array needs
                    // two entries per wave or the indexing throws.
                    results[i] = m_testEnemyResultsPresets[m_testSmartEnemyPresetIndex].results[m_testPresetCurrentResultIndex];
                    m_testPresetCurrentResultIndex++;
                }
                else
                {
                    results[i] = StaticMethods.GetRandomResultFromResultNotification(typeOfNotifications[i]);
                }
            }
        }
        else
        {
            // In the tutorial the first two waves are graded Awesome and later ones Late, while
            // the numeric results stay at zero.
            if (m_numberOfPassedWave < 2)
            {
                typeOfNotifications[0] = TypeOfPushNotification.Awesome;
                typeOfNotifications[1] = TypeOfPushNotification.Awesome;
            }
            else
            {
                typeOfNotifications[0] = TypeOfPushNotification.Late;
                typeOfNotifications[1] = TypeOfPushNotification.Late;
            }
        }

        // The wave counter advances in both modes but is only read by the tutorial branch.
        m_numberOfPassedWave++;
        GameControl.Instance.EnemyYacht.WaveCollision(typeOfNotifications, results);

        return typeOfNotifications;
    }

    public void StartRace(TypeOfPushNotification startResult)
    {
        m_boatControl.IsNeedToDisableParentAnimator = true;
        m_boatControl.StartOfYacht(startResult);
    }

    public void SetSpriteById(int yachtID)
    {
        // The Resources path is the sprite prefix with the numeric id appended.
        m_yachtSprite.sprite = Resources.Load<Sprite>(StaticManager.YACHT_SPRITE_PATH + yachtID);
    }

    public TypeOfPushNotification GetStartNotification(bool isTutorial, out float result)
    {
        if (!isTutorial)
        {
            // The grade is drawn even in test mode; only the numeric result comes from the preset.
            TypeOfPushNotification typeOfPushNotification = (TypeOfPushNotification)System.Enum.GetValues(typeof(TypeOfPushNotification)).GetValue(GetRandomIndexByChances(m_chancesOfDifficulty));
            if (m_isTestSmartEnemy)
            {
                result = m_testEnemyResultsPresets[m_testSmartEnemyPresetIndex].startResult;
            }
            else
            {
                result = StaticMethods.GetRandomResultFromResultNotification(typeOfPushNotification);
            }

            return typeOfPushNotification;
        }
        else
        {
            result = 0;
            return TypeOfPushNotification.Late;
        }
    }

    public void PumpJetOff()
    {
        m_pumpJetParticle.Stop();
    }

    private void MoveOnScreen()
    {
        // Positive when the opponent leads the player.
        m_distanceBetweenYachts = GameControl.Instance.EnemyYacht.Distance - GameControl.Instance.PlayerYacht.Distance;
        // The gap is turned into a percentage of 15, e.g. a gap of 7.5 gives 50.
        float distanceToPercents = m_distanceBetweenYachts / (MAX_DISTANCE_BETWEEN_YACHTS / 100f);
        // With 50 percent this gives 30 / 100 * 50 = 15, so the target x is 15 + 5 = 20; gaps over
        // 15 go past 30 since nothing clamps the value.
        float forwardYachtPosition = FORWARD_POSITION / 100f * distanceToPercents;
       
        // Lerping by deltaTime * 2 eases the sprite toward the target instead of jumping to it.
        m_transform.position = Vector2.Lerp(m_transform.position, new Vector2(forwardYachtPosition + CENTER_POSITION, m_transform.position.y), Time.deltaTime * 2);
    }

    /// <summary>
    /// Weighted roulette pick. With weights 0.6, 0.2, 0.2 and a draw of 0.7, index 0 fails, 0.1
    /// remains, and index 1 is returned. The final return covers a draw equal to the total, and
    /// all-zero weights, which also yield the last index.
    /// </summary>
    private int GetRandomIndexByChances(float[] chances)
    {
        float totalChances = 0;
        foreach (var chance in chances)
        {
            totalChances += chance;
        }
        float rnd = Random.value * totalChances;
        for (int i = 0; i < chances.Length; i++)
        {
            if (rnd < chances[i])
            {
                return i;
            }
            else
            {
                rnd -= chances[i];
            }
        }
        return chances.Length - 1;
    }

    private void PumpJetOn()
    {
        // Without DataOfGame the boost is always allowed; otherwise only once the tutorial is
        // completed.
        if (DataOfGame.Instance != null)
        {
            if (DataOfGame.Instance.TutorialStatus == TutorialStatus.Completed)
            {
                TryPumpJetOn();
            }
        }
        else
        {
            TryPumpJetOn();
        }
    }

    private void TryPumpJetOn()
    {
        // The flag is set after the first launch, so the boost fires at most once for each
        // instance.
        if (!m_isUsePumpJet && GameControl.Instance.EnemyYacht.Distance / StaticManagerGame.DISTANCE_OF_RACE >= m_launchDistanceOfPumpJet)
        {
            GameControl.Instance.EnemyYacht.PumpJetOn();
            m_pumpJetParticle.Play();
            m_isUsePumpJet = true;
        }
    }
}
