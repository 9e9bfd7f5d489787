/*
 * Plays a particle system either at once or on a later CheckParticlesToPlay call after ShouldPlay
 * was set. The flag is cleared, so it plays once per setting.
 */
using UnityEngine;

public class YachtEffectController : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem m_particles;

    private bool m_shouldPlay;

    public bool ShouldPlay
    {
        get { return m_shouldPlay; }
        set { m_shouldPlay = value; }
    }

    public void CheckParticlesToPlay()
    {
        if (m_shouldPlay)
        {
            Play();
            m_shouldPlay = false;
        }
    }

	public void Play()
	{
		m_particles.Play();
	}
}
