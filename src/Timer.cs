using UnityEngine;

/// <summary>
/// Counts scaled game time. A timer made with a duration runs from its creation; one made without
/// a duration stays idle. Launch() is polled each frame and is true once the time is up; a looped
/// timer then starts its next round.
/// </summary>
public class Timer
{
    private float m_duration;
    private bool m_isLooped;
    private bool m_isActive;
    private float m_playTime;

    public Timer(float duration) : this(duration, false)
    {
    }

    public Timer(float duration, bool isLooped)
    {
        m_duration = duration;
        m_isLooped = isLooped;
        Restart();
    }

    public Timer(bool isLooped)
    {
        m_isLooped = isLooped;
    }

    /// <summary>
    /// Seconds left until the time is up.
    /// </summary>
    public float CurrentTime
    {
        get
        {
            return Mathf.Max(0f, m_duration - GetElapsed());
        }
    }

    public bool Launch()
    {
        if (!m_isActive || GetElapsed() < m_duration)
        {
            return false;
        }
        if (m_isLooped)
        {
            Restart();
        }
        return true;
    }

    public void Play()
    {
        if (!m_isActive)
        {
            m_playTime = Time.time;
            m_isActive = true;
        }
    }

    public void Stop()
    {
        m_isActive = false;
    }

    public void Restart()
    {
        Stop();
        Play();
    }

    public bool IsActive()
    {
        return m_isActive;
    }

    private float GetElapsed()
    {
        return m_isActive ? Time.time - m_playTime : 0f;
    }
}
