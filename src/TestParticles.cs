/*
 * Saves each particle system's start speed and size in Awake, and TestMet rescales both from those
 * saved values, so repeated calls do not compound.
 */
using UnityEngine;

public class TestParticles : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem[] m_systems;
    private float m_percent, m_currentPercent;

    private float[] data = { 0f, 0.2f, 0.4f, 0.6f, 0.8f, 1f };
    private float[,] m_defaultValues;
    void Awake()
    {
        // Column 0 holds start speed and column 1 holds start size, with one row per system.
        m_defaultValues = new float[m_systems.Length, 2];
        for(int i = 0; i < m_systems.Length; ++i)
        {
            m_defaultValues[i, 0] = m_systems[i].startSpeed;
            m_defaultValues[i, 1] = m_systems[i].startSize;
        }
    }
    void Update()
    {
    }
    void TestMet(float coefficient)
    {
        // coefficient is divided by 5 and offset by 1, so 0 keeps the defaults and 1 gives 1.2 times
        // speed and size.
        float scale = coefficient / 5 + 1.0f;
        for (int i = 0; i < m_systems.Length; ++i)
        {
            m_systems[i].startSpeed = m_defaultValues[i,0] * scale;
            m_systems[i].startSize = m_defaultValues[i,1] * scale;
        }
    }
}
