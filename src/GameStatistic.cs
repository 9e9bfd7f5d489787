/*
 * Collects per-race figures for GameControl: the top speed reached, the finishing time difference,
 * wave counts by quality, the start result and reward parts. CalculateRewards fills a five-slot
 * breakdown and returns its sum, and CheckBestTime compares the race time with the best time
 * stored in PlayerPrefs.
 */
using System;

using UnityEngine;

public class GameStatistic
{
    private float m_maxSpeed;
    private float m_timeDifference;

    private int m_rewardRace;
    private int m_rewardStyle;

    #region Starting Race and Wave Parts

    private const int COUNT_OF_TYPES_FOR_PASSED_WAVE = 4;
    /// <summary>
    /// Indexed by (int)TypeOfPushNotification; WavePassed only ever increments the Awesome and Good
    /// slots.
    /// </summary>
    private int[] m_typesOfPassedWaves;
    #endregion

    /// <summary>
    /// Stays Early until RaceStart sets the actual start result.
    /// </summary>
    private TypeOfPushNotification m_startResult = TypeOfPushNotification.Early;
    private int[] m_rewardsByOrder = new int[5];


    public GameStatistic()
    {
        m_typesOfPassedWaves = new int[COUNT_OF_TYPES_FOR_PASSED_WAVE];
    }

    public float MaxSpeed
    {
        get
        {
            return StaticManagerGame.GetSpeedConvertedToKilometersPerHour(m_maxSpeed);
        }
    }

    public float TimeDifference
    {
        get
        {
            return m_timeDifference;
        }
    }

    public int RewardRace
    {
        get {
            return m_rewardRace;
        }
    }

    public int RewardStyle
    {
        get
        {
            return m_rewardStyle;
        }

        set
        {
            m_rewardStyle = value;
        }
    }

    public int[] RewardsByOrder
    {
        get
        {
            return m_rewardsByOrder;
        }
    }

    public TypeOfPushNotification StartResult
    {
        get
        {
            return m_startResult;
        }

        set
        {
            m_startResult = value;
        }
    }

    public void SetWinRewards(int rewardRace)
    {
        m_rewardRace = rewardRace;
    }

    public void WavePassed(TypeOfPushNotification[] typesOfPartsOfWave)
    {
        // Only the first two parts are used, so the array needs at least two entries. A sum of
        // enum values of 0 counts as Awesome, 1 or 2 counts as Good, and higher sums are not
        // counted.
        int sumOfParts = (int)typesOfPartsOfWave[0] + (int)typesOfPartsOfWave[1];

        if (sumOfParts == 0)
        {
            ++m_typesOfPassedWaves[(int)TypeOfPushNotification.Awesome];
        }
        else if (sumOfParts > 0 && sumOfParts <= 2)
        {
            ++m_typesOfPassedWaves[(int)TypeOfPushNotification.Good];
        }
    }

    public int GetStartReward()
    {
        // Indexes REWARD_START by the start result's integer value.
        return StaticManagerGame.REWARD_START[(int)m_startResult];
    }

    public int GetNumberOfPassedWavesByType(TypeOfPushNotification type)
    {
        return m_typesOfPassedWaves[(int)type];
    }

    public void SetTimeDifference(float playerTime, float enemyTime)
    {
        // For example, player 50 s and enemy 52 s give 2.
        m_timeDifference = enemyTime - playerTime;
    }

    public void CheckMaxSpeed(float speedCurrent)
    {
        // Stores the raw yacht speed; MaxSpeed converts it when read.
        if (m_maxSpeed < speedCurrent)
        {
            m_maxSpeed = speedCurrent;
        }
    }

    /// <summary>
    /// The slots are: race reward, start reward (0 when the starting mini-game was skipped),
    /// Awesome waves times their reward, Good waves times theirs, and style reward. For example,
    /// 100, 20, 2 × 10, 1 × 5 and 0 sum to 145.
    /// </summary>
    public int CalculateRewards()
    {
        m_rewardsByOrder[0] = m_rewardRace;
        m_rewardsByOrder[1] = GameControl.Instance.WithStartingGame ? GetStartReward() : 0;
        m_rewardsByOrder[2] = GetNumberOfPassedWavesByType(TypeOfPushNotification.Awesome) * StaticManagerGame.REWARD_WAVE_AWESOME;
        m_rewardsByOrder[3] = GetNumberOfPassedWavesByType(TypeOfPushNotification.Good) * StaticManagerGame.REWARD_WAVE_GOOD;
        m_rewardsByOrder[4] = m_rewardStyle;
        int result = 0;
        for (int i = 0; i < m_rewardsByOrder.Length; i++)
        {
            result += m_rewardsByOrder[i];
        }
        return result;
    }
    public float CheckBestTime() {
        float raceTime = GameControl.Instance.PlayerYacht.RaceTime;
        float storedBestTime = PlayerPrefs.GetFloat("BestTime");
        // A stored 0 means no best time exists yet. A slower race returns the stored best, while
        // an equal or faster race returns its own time and stores it for career and single races.
        if (raceTime > storedBestTime && storedBestTime != 0) {
            return storedBestTime;
        } else {
            if (DataOfGame.Instance.RaceType == RaceType.Career || DataOfGame.Instance.RaceType == RaceType.Single) {
                PlayerPrefs.SetFloat("BestTime", raceTime);
            }
            return raceTime;
        }
        
    }

}
