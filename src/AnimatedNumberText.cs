/*
 * Displays an integer on a sibling UI Text and animates it toward a target set by
 * StartReachingNextValue, which also restarts the timer. Update advances the timer each frame
 * until the value arrives, and Init snaps both values and the text to one number.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimatedNumberText : MonoBehaviour
{
    private Text m_text;
    private float m_timeOfValueReaching;
    private float m_currentTimeOfProcess;

    private int m_currentValue;
    private int m_targetValue;

    private bool m_isInited;

    private void Awake()
    {
        m_timeOfValueReaching = 1f;
        m_currentTimeOfProcess = 0;

        if (!m_isInited)
        {
            Init(0);
        }
    }

    private void Update()
    {
        if (m_currentValue != m_targetValue)
        {
            m_currentTimeOfProcess += Time.deltaTime;
            m_currentValue = TryToChangeCurrencyValue(m_currentTimeOfProcess, m_currentValue, m_targetValue, m_text);
        }
    }

    private int TryToChangeCurrencyValue(float currentTime, int currentCurrencyValue, int targetCurrencyValue, Text text)
    {
        if (currentTime <= m_timeOfValueReaching)
        {
            currentTime = Mathf.Clamp(currentTime, 0, m_timeOfValueReaching);

            text.text = Mathf.Lerp(currentCurrencyValue, targetCurrencyValue, currentTime / m_timeOfValueReaching).ToString("N0");
            // The stored value stays at its start while animating, so every frame lerps from the
            // same origin: 0 to 100 over 1 s shows 50 at 0.5 s, then snaps to 100 once the timer
            // passes the limit.
            return currentCurrencyValue;
        }
        else
        {
            m_text.text = targetCurrencyValue.ToString("N0");
            return targetCurrencyValue;
        }
    }

    public void StartReachingNextValue(int targetValue, float timeOfReaching = 1f)
    {
        m_timeOfValueReaching = timeOfReaching;
        m_currentTimeOfProcess = 0;

        m_targetValue = targetValue;
    }

    public void Init(int currentValue)
    {
        m_currentValue = currentValue;
        m_targetValue = currentValue;

        if (m_text == null)
        {
            m_text = GetComponent<Text>();
        }

        m_text.text = currentValue.ToString("N0");

        m_isInited = true;
    }
}
