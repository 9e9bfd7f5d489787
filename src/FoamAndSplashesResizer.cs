/*
 * Scales a set of particle systems by one inspector coefficient whenever Resize is called,
 * multiplying lifetime, start speed, start size, gravity and shape arc, so repeated calls
 * compound.
 */
using UnityEngine;

public class FoamAndSplashesResizer : MonoBehaviour
{
    [Tooltip("FromCurrentSize")]
    [SerializeField]
    [Range(0, 2)]
    private float m_coefficient;
    [SerializeField]
    private ParticleSystem[] m_partcleSystemsToResize;
	public void Resize()
    {
        UpdateView();
    }
    private void UpdateView()
    {
        foreach(var item in m_partcleSystemsToResize)
        {
            ResizeParticleSystem(item);
        }
    }

    private void ResizeParticleSystem(ParticleSystem pSystem)
    {
        // With a coefficient of 0.5, two calls leave the lifetime at a quarter of its value before
        // the first call.
        pSystem.startLifetime *= m_coefficient;
        pSystem.startSpeed *= m_coefficient;
        pSystem.startSize *= m_coefficient;
        pSystem.gravityModifier *= m_coefficient;
        // ShapeModule is a struct that points at its particle system, so writing arc through this
        // local copy still changes the system.
        ParticleSystem.ShapeModule sModule = pSystem.shape;
        sModule.arc *= m_coefficient;
    }
}
