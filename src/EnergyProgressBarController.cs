/*
 * Draws an energy bar whose fill moves in tenths. SetTarget takes a fraction and shifts the
 * gradient's right edge and the right border left by m_step for each missing tenth, measured from
 * their full positions. The background and border take the second color of m_colorsForRightBorder
 * only when the target is exactly 1, and the first otherwise. The gradient material gets a left
 * and right color pair chosen by SetGradientColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyProgressBarController : MonoBehaviour
{
    [SerializeField]
    private RectTransform m_gradient;
    [SerializeField]
    private RectTransform m_rightBorder;
    [SerializeField]
    private float m_step;
    [SerializeField]
    private Vector2 m_gradientAnchorXFull;
    [SerializeField]
    private Vector2 m_rightBorderAnchorXFull;

    [SerializeField]
    private Image m_bgImage;
    [SerializeField]
    private Image m_rightBorderImage;
    [SerializeField]
    private Color[] m_colorsForRightBorder;

    [SerializeField]
    private Material m_gradientMaterial;
    [SerializeField]
    private Color[] m_gradientLeftColors;
    [SerializeField]
    private Color[] m_gradientRightColors;

    public void SetTarget(float target)
    {
        SetGradientColor(target);

        // Counts the missing tenths: a target of 0.7 gives 3, so each x anchor moves 3 * m_step to
        // the left. A target of 1 or more gives 0.
        var newMaxX = target < 1 ? 10 - target * 10 : 0;

        m_gradient.anchorMax = new Vector2(m_gradientAnchorXFull.y - newMaxX * m_step, m_gradient.anchorMax.y);
        m_rightBorder.anchorMin = new Vector2(m_rightBorderAnchorXFull.x - newMaxX * m_step, m_rightBorder.anchorMin.y);
        m_rightBorder.anchorMax = new Vector2(m_rightBorderAnchorXFull.y - newMaxX * m_step, m_rightBorder.anchorMax.y);

        if (target == 1)
        {
            m_rightBorderImage.color = m_colorsForRightBorder[1];
            m_bgImage.color = m_colorsForRightBorder[1];
        }
        else
        {
            m_rightBorderImage.color = m_colorsForRightBorder[0];
            m_bgImage.color = m_colorsForRightBorder[0];
        }
    }

    private void SetGradientColor(float target)
    {
        var index = 0;
        if(target > .5f)
        {
            // Above one half: 1 gives index 0, 0.75 gives 1, and 0.6 gives 2 (1.6 rounded).
            index = Mathf.RoundToInt(4 - target * 4);
        }
        else
        {
            // At one half and below, a 0.3 offset is added: 0.5 gives 2, 0.25 gives 3 and 0 gives
            // 4. Targets from 0 to 1 therefore need five entries in each color array.
            index = Mathf.RoundToInt(4.3f - target * 4);
        }

        m_gradientMaterial.SetColor("_Color", m_gradientLeftColors[index]);
        m_gradientMaterial.SetColor("_Color2", m_gradientRightColors[index]);
    }
}
