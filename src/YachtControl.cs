/*
 * Simulates one yacht's motion: each Move updates acceleration, speed, distance and elapsed time
 * from the frame time until the race distance is reached. While the lever is held, acceleration
 * rises at coeffForIncreasingAcceleration per second, a rate that wave results and the start set.
 * When the lever is released, acceleration falls by a fifth of the maximum per second. The usable
 * maximum acceleration shrinks linearly as speed nears top speed. For a timed period the pump jet
 * multiplies the speed gain by the nitrous factor, after which GameControl or EnemyControl is told
 * to turn it off.
 */
using System;

using UnityEngine;

/// <summary>
/// Class which controlling yachts (player and enemy). Can be expanded.
/// </summary>
public class YachtControl
{
    
    /// <summary>
    /// Both speeds are stored after GetSpeedConvertedToMetersPerSecond, not in the units passed to
    /// the constructor.
    /// </summary>
    private float m_speedMax;
    private float m_speedCurrent;

    private float m_accelerationCurrent;
    /// <summary>
    /// Recomputed in each Move from m_startAccelerationMax and the current speed, while
    /// m_startAccelerationMax keeps the constructor value.
    /// </summary>
    private float m_accelerationMax;
    private float m_startAccelerationMax;

    private float m_nitrous;


    private float m_distance;
    /// <summary>
    /// Acceleration gained per second while the lever is held. It is public so SmartEnemyControl
    /// can scale it, and each wave or start overwrites it.
    /// </summary>
    public float coeffForIncreasingAcceleration; 
    private float m_raceTime;

    private Timer m_nitrousTimer;

    private bool m_isPlayer;

    /// <param name="maxSpeed">The maximum speed limit at which boat can travel. Measures in Km/h.</param>
    /// <param name="maxAcceleration">The maximum acceleration at which boat can accelerate. Measures in m/s^2.</param>
    /// <param name="nitrous">Single coefficient of acceleration during pumpjet. Uses when you use pumpjet.</param>
    public YachtControl(float maxSpeed, float maxAcceleration, float nitrous, bool isPlayer = true)
    {
        SetupValues(maxSpeed, maxAcceleration, nitrous);
        m_isPlayer = isPlayer;
    }

    /// <summary>
    /// Builds an enemy yacht from another yacht's values. SpeedMax is stored converted, so it is
    /// converted back before SetupValues converts it again. AccelerationMax is the other yacht's
    /// current, possibly speed-reduced, value.
    /// </summary>
    public YachtControl(YachtControl yachtControl)
    {
        SetupValues(StaticManagerGame.GetSpeedConvertedToKilometersPerHour(yachtControl.SpeedMax), yachtControl.AccelerationMax, yachtControl.Nitrous);
        m_isPlayer = false;
    }

    public float AccelerationCurrent
    {
        get { return m_accelerationCurrent; }
        set { m_accelerationCurrent = value; }
    }

    public float AccelerationMax
    {
        get { return m_accelerationMax; }
    }

    public float SpeedCurrent
    {
        get { return m_speedCurrent; }
        set { m_speedCurrent = value; }
    }

    public float SpeedMax
    {
        get { return m_speedMax; }
        set { m_speedMax = value; }
    }

    public float Nitrous
    {
        get { return m_nitrous; }
    }

    public float Distance
    {
        get { return m_distance; }
        set { m_distance = value; }
    }

    public float RaceTime
    {
        get
        {
            return m_raceTime;
        }
    }

    /// <summary>
    /// Decides whether GameControl or EnemyControl is notified when the pump jet ends.
    /// </summary>
    public bool IsPlayer
    {
        set
        {
            m_isPlayer = value;
        }
    }

    /// <param name="deltaTime">Current physics time</param>
    /// <param name="isLever">If lever is off you isn't going to accelerate</param>
    public void Move(float deltaTime, bool isLever = true)
    {
        // At or past the race distance the yacht freezes, and its speed, distance and race time
        // stop changing.
        if (m_distance >= StaticManagerGame.DISTANCE_OF_RACE)
        {
            return;
        }

        // Acceleration is updated first so that speed uses this frame's value, and distance then
        // uses the new speed.
        UpdateAcceleration(deltaTime, isLever);
        UpdateSpeed(deltaTime);
        UpdateDistance(deltaTime);
        UpdateTime(deltaTime);
    }

    public void WaveCollision(TypeOfPushNotification[] notifications, float[] waveResults)
    {
        // Current acceleration restarts from 0 and builds up again at the new rate.
        m_accelerationCurrent = 0f;
        SetIncreasingAcceleration(notifications, waveResults);
    }
    public void StartOfYacht(TypeOfPushNotification notification, float result)
    {
        SetIncreasingAcceleration(notification, result);
    }
    public void PumpJetOn()
    {
        m_nitrousTimer.Play();
    }

    public void SetFinishTime()
    {
        // Adds the time to cover the remaining distance at current speed; for example, 20 left at
        // 10 per second adds 2 s.
        float lastDistance = StaticManagerGame.DISTANCE_OF_RACE - m_distance;
        m_raceTime +=  lastDistance / m_speedCurrent;
    }

    private void SetIncreasingAcceleration(TypeOfPushNotification[] notifications, float[] waveResults)
    {
        // Sums each part's factor times 1 plus its result, then multiplies by the current maximum.
        // For example, Awesome with 0.5 and Good with 0 give 0.30 × 1.5 + 0.25 × 1 = 0.7, which
        // times 3.8 is 2.66. The arrays must match in length.
        coeffForIncreasingAcceleration = 0f;
        for (int i = 0; i < notifications.Length; i++) {
            coeffForIncreasingAcceleration += GetCoeffForIncreasingAcceleration(notifications[i]) * (1 + waveResults[i]);
        }
        coeffForIncreasingAcceleration = m_accelerationMax * coeffForIncreasingAcceleration;
    }
    private void SetIncreasingAcceleration(TypeOfPushNotification startNotification, float result)
    {
        // For example, Late with result 0.2 and a maximum of 3.8 give 3.8 × 0.26 × 1.2 ≈ 1.19.
        coeffForIncreasingAcceleration = m_accelerationMax * GetCoeffForIncreasingAccelerationStart(startNotification) * (1 + result);
    }

    private void UpdateAcceleration(float deltaTime, bool isLever = true)
    {
        if (!isLever)
        {
            // Acceleration drops by a fifth of the maximum per second, never below 0 and never
            // upward. For example, a maximum of 3.8 at 1/60 s removes about 0.013.
            m_accelerationCurrent = Mathf.Clamp(m_accelerationCurrent - m_accelerationMax / 5.0f * deltaTime, 0.0f, m_accelerationCurrent);
        }
        else if(m_accelerationCurrent < m_accelerationMax)
        {
            // Grows only while below the maximum; any overshoot in one step is capped by the
            // following check.
            m_accelerationCurrent += coeffForIncreasingAcceleration * deltaTime;
        }
        DecreaseOfAccelerationRelativeToCurrentSpeed();
    }

    private void DecreaseOfAccelerationRelativeToCurrentSpeed()
    {
        // At half of top speed, percent is 0.5, so the maximum is half the start value; at top
        // speed it is 0, and acceleration is capped to 0.
        float percent = 1 - m_speedCurrent / m_speedMax;
        m_accelerationMax = m_startAccelerationMax * percent;
        if (m_accelerationCurrent > m_accelerationMax)
        {
            m_accelerationCurrent = m_accelerationMax;
        }
    }

    private void UpdateSpeed(float deltaTime)
    {
        m_speedCurrent += m_accelerationCurrent * deltaTime * GetPumpJetValue();
        // Clamped between the converted minimum yacht speed and the top speed.
        m_speedCurrent = Mathf.Clamp(m_speedCurrent, StaticManagerGame.GetSpeedConvertedToMetersPerSecond(StaticManagerGame.SPEED_MIN_OF_YACHT), m_speedMax);
    }

    private void UpdateDistance(float deltaTime)
    {
        m_distance += m_speedCurrent * deltaTime;        
    }

    private void UpdateTime(float deltaTime)
    {
        m_raceTime += deltaTime;
    }

    private float GetCoeffForIncreasingAcceleration(TypeOfPushNotification type)
    {
        // Per-part wave factors: None counts the same as Awesome, and any value not listed gives
        // 0.
        switch(type)
        {
            case TypeOfPushNotification.Awesome: { return 0.30f; }
            case TypeOfPushNotification.Good: { return 0.25f; }
            case TypeOfPushNotification.Late: { return 0.1f; }
            case TypeOfPushNotification.Early: { return 0.1f; }
            case TypeOfPushNotification.None: { return 0.30f; }
            default: { return 0.0f; }
        }
    }

    private float GetCoeffForIncreasingAccelerationStart(TypeOfPushNotification type)
    {
        // Start factors: Awesome, Good and None share 0.30, while Late and Early give 0.26.
        switch (type)
        {
            case TypeOfPushNotification.Awesome: { return 0.30f; }
            case TypeOfPushNotification.Good: { return 0.30f; }
            case TypeOfPushNotification.Late: { return 0.26f; }
            case TypeOfPushNotification.Early: { return 0.26f; }
            case TypeOfPushNotification.None: { return 0.30f; }
            default: { return 0.0f; }
        }
    }

    private float GetPumpJetValue()
    {
        // Returns nitrous while the timer runs. On the call where the timer reports done, it stops
        // the timer, notifies GameControl for the player or EnemyControl otherwise, and returns 1.
        if (m_nitrousTimer.IsActive())
        {
            if (m_nitrousTimer.Launch())
            {
                m_nitrousTimer.Stop();
                if (m_isPlayer) {
                    GameControl.Instance.PumpJetOff();
                }
                else {
                    EnemyControl.Instance.PumpJetOff();
                }
            }
            else {
                return m_nitrous;
            }
        }
        return 1.0f;
    }

    private void SetupValues(float maxSpeed, float accelerationMax, float nitrous)
    {
        m_accelerationCurrent = 0.0f;
        // Yachts start at the minimum yacht speed, not at rest, and gain acceleration only after a
        // start or wave sets the rate.
        m_speedCurrent = StaticManagerGame.GetSpeedConvertedToMetersPerSecond(StaticManagerGame.SPEED_MIN_OF_YACHT);
        m_speedMax = StaticManagerGame.GetSpeedConvertedToMetersPerSecond(maxSpeed);
        m_accelerationMax = accelerationMax;
        m_startAccelerationMax = accelerationMax;
        coeffForIncreasingAcceleration = 0.0f;
        m_distance = 0.0f;
        m_nitrous = nitrous;
        // Lasts PUMP_JET_DURATION and stays stopped until PumpJetOn plays it.
        m_nitrousTimer = new Timer(StaticManagerGame.PUMP_JET_DURATION, false);
        m_nitrousTimer.Stop();
    }

}
