/*
 * Fits the main orthographic camera and, outside menus, two UI side panels to the screen's aspect
 * ratio once at Awake. The ratio becomes a factor that is 0 at m_aspectRatioForMinSize and 1 at
 * m_aspectRatioForMaxSize, and each value moves linearly with it.
 */
using UnityEngine;

public class AspecRatioManager : MonoBehaviour
{
    [SerializeField] private float m_aspectRatioForMinSize;
    [SerializeField] private float m_aspectRatioForMaxSize;

    [SerializeField] private float m_minSizeOfCamera;
    [SerializeField] private float m_maxSizeOfCamera;

    [SerializeField] private float m_minYPosOfCamera;
    [SerializeField] private float m_maxYPosOfCamera;

    [SerializeField] RectTransform m_leftMainPanel;
    [SerializeField] RectTransform m_rightMainPanel;

    [SerializeField] float m_maxYMaxAnchorRight;
    [SerializeField] float m_minXMaxAnchorRight;

    [SerializeField] float m_maxYMaxAnchorLeft;
    [SerializeField] float m_maxXMaxAnchorLeft;

    [SerializeField] private bool isMenu;

    private float m_aspectRatio;

    private void Awake()
    {
        m_aspectRatio = ((float)Screen.width) / ((float)Screen.height);
        UpdateSizeOfCameraAndPanels();
    }

    private void UpdateSizeOfCameraAndPanels()
    {
        float deltaAspectRatio = m_aspectRatioForMaxSize - m_aspectRatioForMinSize;
        float aspectRatioValue = m_aspectRatio - m_aspectRatioForMinSize;
        float deltaYPosOfCamera = m_maxYPosOfCamera - m_minYPosOfCamera;
        float deltaSizeOfCamera = m_maxSizeOfCamera - m_minSizeOfCamera;

        // The factor is not clamped, so ratios outside the configured pair extrapolate; limits
        // 1.33 and 1.78 with a 1.6 screen give (1.6 - 1.33) / 0.45 = 0.6.
        float deltaMultiplier = aspectRatioValue / deltaAspectRatio;

        if (!isMenu)
        {
            // Each anchor blends from the configured value at factor 0 to the panel's current
            // scene anchor at factor 1, so the anchors set in the scene act as the factor-1 end.
            m_leftMainPanel.anchorMax = new Vector2(m_maxXMaxAnchorLeft - (m_maxXMaxAnchorLeft - m_leftMainPanel.anchorMax.x) * deltaMultiplier,
            m_maxYMaxAnchorLeft  - (m_maxYMaxAnchorLeft - m_leftMainPanel.anchorMax.y) * deltaMultiplier);

            m_rightMainPanel.anchorMax = new Vector2(m_rightMainPanel.anchorMax.x,
             m_maxYMaxAnchorRight - (m_maxYMaxAnchorRight - m_rightMainPanel.anchorMax.y) * deltaMultiplier);

            m_rightMainPanel.anchorMin = new Vector2(m_minXMaxAnchorRight + (m_rightMainPanel.anchorMin.x - m_minXMaxAnchorRight) * deltaMultiplier,
             m_rightMainPanel.anchorMin.y);

            // Clearing the anchored offsets places each panel purely by its new anchors.
            m_rightMainPanel.anchoredPosition = Vector2.zero;
            m_leftMainPanel.anchoredPosition = Vector2.zero;
        }

        Vector3 cameraPos = Camera.main.transform.position;

        // Camera size and height run from their maximums at factor 0 to their minimums at factor
        // 1; x and z are kept.
        float finalYPos = m_maxYPosOfCamera - deltaYPosOfCamera * deltaMultiplier;
        Camera.main.orthographicSize = m_maxSizeOfCamera - deltaSizeOfCamera * deltaMultiplier;
        Camera.main.transform.position = new Vector3(cameraPos.x, finalYPos, cameraPos.z);
    }
}
