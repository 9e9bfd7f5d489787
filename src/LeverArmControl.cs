/*
 * Drives a lever animation from a value between 0 and 100 that rises while the gas button is held
 * and falls after release, setting the clip's time to match each frame. The button handlers set
 * the held flag and raise the static Gas or Stop events, which StartingGame uses to learn the
 * lever state. Start must run before Update, because it looks up the animation state by name.
 */
using UnityEngine;

public class LeverArmControl : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private string m_animationName;
    [SerializeField]
    private float m_leverUpSpeed = 1.0f;
    [SerializeField]
    private float m_leverDownSpeed = 2.0f;

    private float m_currentValue;
    private float m_maxValue;
    private float m_animationLength;
    private bool m_isGasButtonPushed;

    private Animation m_animation;
    private AnimationState m_animationState;
    private WrapMode m_animWrapMode;

    #endregion

    #region Properties

    public float value
    {
        get
        {
            return m_currentValue;
        }
    }
    public float maxValue
    {
        get
        {
            return m_maxValue;
        }
    }

    #endregion

    #region Events

    public delegate void LeverArmDelegate();

    public static event LeverArmDelegate Gas;
    public static event LeverArmDelegate Stop;

    #endregion

    #region MonoBehaviour Callbacks

    void Start()
    {
        m_animation = GetComponent<Animation>();

        m_currentValue = 0;
        m_maxValue = 100;
        m_isGasButtonPushed = false;
        m_animWrapMode = WrapMode.ClampForever;

        // m_animationName must name a clip on the Animation component, because every later step
        // uses this state.
        m_animationState = m_animation[m_animationName];
        m_animationLength = m_animationState.length;
        m_animationState.weight = 1f;
        m_animationState.wrapMode = m_animWrapMode;
        m_animationState.time = 0;
    }
    
    void Update()
    {
        // The time is set from last frame's value before the value changes, so the pose trails by
        // a frame. At 50 of 100 with a 2 s clip the time is 1 s.
        m_animationState.time = m_currentValue / m_maxValue * m_animationLength;

        if (m_isGasButtonPushed)
        {
            if (m_currentValue < m_maxValue)
            {
                // The step is in units per second, so at the default speed of 1 the lever takes
                // 100 seconds to go from 0 to 100.
                m_currentValue += Time.deltaTime * m_leverUpSpeed;
                m_animationState.enabled = true;
            }
            else
            {
                m_currentValue = m_maxValue;
                m_animationState.enabled = false;
            }
        }
        else
        {
            if (m_currentValue > 0)
            {
                // Falling uses twice m_leverDownSpeed, so with the default of 2 the lever drops 4
                // units per second.
                m_currentValue -= Time.deltaTime * m_leverDownSpeed * 2.0f;
                m_animationState.enabled = true;
            }
            else
            {
                m_currentValue = 0;
                m_animationState.enabled = false;
            }
        }
    }
    #endregion

    #region Methods

    public void GasButtonPushed()
    {
        m_isGasButtonPushed = true;
        // Gas and Stop are raised with no null check, so each needs a subscriber when a button
        // handler runs.
        Gas();
    }
    public void GasButtonNotPushed()
    {
        m_isGasButtonPushed = false;
        Stop();
    }
    #endregion
}
