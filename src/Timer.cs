using UnityEngine;

/// <summary>
/// Counts scaled game time while it is polled. A timer made with a duration is active from its
/// creation; one made without a duration stays idle. Launch() is polled each frame, adds the frame's
/// time and is true once the time is up; a looped timer then starts its next round.
/// </summary>
public class Timer
{
    private float m_duration;
    private bool m_isLooped;
    private bool m_isActive;
    private float m_elapsed;

    public Timer(float duration) : this(duration, false)
    {
    }

    public Timer(float duration, bool isLooped)
    {
        m_duration = duration;
        m_isLooped = isLooped;
        m_isActive = true;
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
            return Mathf.Max(0f, m_duration - m_elapsed);
        }
    }

    public bool Launch()
    {
        if (!m_isActive)
        {
            return false;
        }
        m_elapsed += Time.deltaTime;
        if (m_elapsed < m_duration)
        {
            return false;
        }
        if (m_isLooped)
        {
            m_elapsed = 0f;
        }
        return true;
    }

    public void Play()
    {
        m_isActive = true;
    }

    public void Stop()
    {
        m_isActive = false;
        m_elapsed = 0f;
    }

    public void Restart()
    {
        m_elapsed = 0f;
        m_isActive = true;
    }

    public bool IsActive()
    {
        return m_isActive;
    }
}
