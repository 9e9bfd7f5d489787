/*
 * Plays three particle systems (foam, splashes, back splashes) at start. Each frame it sets their
 * start lifetime, start speed, start size, gravity modifier and shape arc by interpolating between
 * a min and a max template system. The back splashes share the splash templates. UpdateSpeedView
 * chooses the interpolation fraction.
 */
using UnityEngine;

public class FoamAndSplashesControl : MonoBehaviour
{
    private void Start()
    {
        PlayParticles();
    }

    private void Update()
    {
        UpdateSpeedView();
    }

    private void UpdateSpeedView()
    {
        // With 0, NormFloatByPercent returns min, so each frame all three systems take their min
        // template's settings.
        float percent = 0.0f;
        NormParticleSystemByPercent(m_playerSplashes, m_minPlayerSplashes, m_maxPlayerSplashes, percent);
        NormParticleSystemByPercent(m_playerFoam, m_minPlayerFoam, m_maxPlayerFoam, percent);
        NormParticleSystemByPercent(m_playerSplashesBack, m_minPlayerSplashes, m_maxPlayerSplashes, percent);
    }

    private void NormParticleSystemByPercent(ParticleSystem current, ParticleSystem min, ParticleSystem max, float percent)
    {
        current.startLifetime = NormFloatByPercent(min.startLifetime, max.startLifetime, percent);
        current.startSpeed = NormFloatByPercent(min.startSpeed, max.startSpeed, percent);
        current.startSize = NormFloatByPercent(min.startSize, max.startSize, percent);
        current.gravityModifier = NormFloatByPercent(min.gravityModifier, max.gravityModifier, percent);
        // The shape module's setters write through to the particle system, so setting arc on this
        // local copy changes current.
        var shape = current.shape;
        shape.arc = NormFloatByPercent(min.shape.arc, max.shape.arc, percent);
    }

    private float NormFloatByPercent(float min, float max, float percent)
    {
        // The fraction runs 0 to 1, not 0 to 100. For example, min 2, max 6 and percent 0.25 give
        // 2 + 4 × 0.25 = 3.
        return min + (max - min) * percent;
    }

    private void PlayParticles()
    {
        m_playerFoam.Play();
        m_playerSplashes.Play();
        m_playerSplashesBack.Play();
    }
    [Tooltip("Current")]
    [SerializeField]
    private ParticleSystem m_playerFoam;
    [Tooltip("Current")]
    [SerializeField]
    private ParticleSystem m_playerSplashes;
    [Tooltip("CurrentBack")]
    [SerializeField]
    private ParticleSystem m_playerSplashesBack;

    [SerializeField]
    private ParticleSystem m_maxPlayerFoam;
    [SerializeField]
    private ParticleSystem m_maxPlayerSplashes;

    [SerializeField]
    private ParticleSystem m_minPlayerFoam;
    [SerializeField]
    private ParticleSystem m_minPlayerSplashes;
}
