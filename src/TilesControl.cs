/*
 * Sets this water layer's Animator speed every frame, scaling linearly from m_minSpeed to
 * m_maxSpeed with GameControl's environment speed percentage.
 */
using UnityEngine;

public class TilesControl : MonoBehaviour
{
    [SerializeField]
    private TypeOfWaterLayer m_typeOfWaterLayer;
    [SerializeField]
    [Range(0, 1)]
    private float m_minSpeed;
    [SerializeField]
    [Range(0, 1)]
    private float m_maxSpeed;
    private Animator m_animator;
    private float m_onePercentOfSpeed;

    private void Start()
    {
        m_animator = GetComponent<Animator>();
        // Example: a minimum of 0.2 and a maximum of 0.6 give 0.004 per percent, so at 50 percent
        // the Animator speed is 0.4.
        m_onePercentOfSpeed = (m_maxSpeed - m_minSpeed) / 100f;
    }

    private void Update()
    {
        m_animator.speed = m_minSpeed + (m_onePercentOfSpeed * GameControl.Instance.EnvironmentSpeedInPercentages);
    }
}
