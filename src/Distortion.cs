/*
 * Scrolls two shader properties on the renderer's shared material upward each frame at per-axis
 * speeds, resetting both to zero once either reaches 500. Because the material is shared, every
 * renderer using it sees the same scroll, and each Distortion on it advances the values again.
 */
using UnityEngine;

public class Distortion : MonoBehaviour
{
    [SerializeField] private bool m_isDistortion = true;
    [SerializeField] [Range(0f, 0.5f)] private float m_speedDistortionX = 0.1f;
    [SerializeField] [Range(0f, 0.5f)] private float m_speedDistortionY = 0.1f;

    public float SpeedDistortionX
    {
        get
        {
            return m_speedDistortionX;
        }

        set
        {
            m_speedDistortionX = value;
        }
    }
    public float SpeedDistortionY
    {
        get
        {
            return m_speedDistortionY;
        }

        set
        {
            m_speedDistortionY = value;
        }
    }

    private Material m_shaderMaterial;

    private const float DISTORTION_TIME = 500;

    private const string DISTORTION_SCROLL_Y = "_DistortionScrollY";
    private const string DISTORTION_SCROLL_X = "_DistortionScrollX";

    private float DistortionY
    {
        get { return m_shaderMaterial.GetFloat(DISTORTION_SCROLL_Y); }
        set { m_shaderMaterial.SetFloat(DISTORTION_SCROLL_Y, value); }
    }
    private float DistortionX
    {
        get { return m_shaderMaterial.GetFloat(DISTORTION_SCROLL_X); }
        set { m_shaderMaterial.SetFloat(DISTORTION_SCROLL_X, value); }
    }

    private void Awake()
    {
        m_shaderMaterial = GetComponent<Renderer>().sharedMaterial;
        ResetDistortionValues();
    }

    private void Update()
    {
        // MoveTowards stops exactly on the limit, so this exact equality does fire; the reset
        // happens on the frame after the limit is reached.
        if (DistortionY == DISTORTION_TIME || DistortionX == DISTORTION_TIME)
        {
            ResetDistortionValues();
        }

        // With the flag off, the values hold their place but the limit check above still runs.
        if (m_isDistortion)
        {
            DistortionY = Mathf.MoveTowards(DistortionY, DISTORTION_TIME, Time.deltaTime * m_speedDistortionY);
            DistortionX = Mathf.MoveTowards(DistortionX, DISTORTION_TIME, Time.deltaTime * m_speedDistortionX);
        }
    }

    private void ResetDistortionValues()
    {
        DistortionY = 0f;
        DistortionX = 0f;
    }
}
