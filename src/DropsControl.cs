/*
 * Drives a fading effect through the float `_Strength` on the attached sprite's material.
 * StartDrops sets it to the start strength, and each frame then lowers it by speed times frame
 * time.
 */
using UnityEngine;


public class DropsControl : MonoBehaviour
{
    [Range(0, 100)]
    [SerializeField]
    private float m_startStrength;

    [Range(0, 100)]
    [SerializeField]
    private float m_speed;

    private float m_strength;
    
    private bool m_isPlay;

    void Update()
    {
        if (m_strength > 0 && m_isPlay)
        {
            m_strength -= Time.deltaTime * m_speed;
            GetComponent<SpriteRenderer>().material.SetFloat("_Strength", m_strength);
        }
        else
        {
            // Once strength reaches zero or below, the effect stops updating; only StartDrops
            // restarts it.
            m_isPlay = false;
        }
    }

    public void StartDrops()
    {
        m_isPlay = true;
        m_strength = m_startStrength;
        GetComponent<SpriteRenderer>().material.SetFloat("_Strength", m_strength);
    }
}
