/*
 * At Start, sets a sibling AspectRatioFitter's ratio to the device ratio times the configured
 * ratio quotient; a 2.0 screen with 1.5 over 1.0 gives 3.0.
 */
using UnityEngine;
using UnityEngine.UI;

public class AspectRatioFitterController : MonoBehaviour
{
    [SerializeField] private float m_aspectRatio;
    [SerializeField] private float m_aspectRatioForThisFitter;

    private void Start()
    {
        float deviceAspectRatio = ((float)Screen.width) / ((float)Screen.height);
        float deltaAspectRatio = m_aspectRatioForThisFitter / m_aspectRatio;

        GetComponent<AspectRatioFitter>().aspectRatio = deviceAspectRatio * deltaAspectRatio;
    }
}
