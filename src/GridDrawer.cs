/*
 * Draws an evenly spaced grid over the whole screen on every OnGUI pass, in edit mode too, using
 * Drawing.DrawLine.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GridDrawer : MonoBehaviour
{
    [SerializeField]
    private int m_columnsCount;

    [SerializeField]
    private int m_linesCount;

    [SerializeField]
    private Color color;

    private float width = 5f;

    void OnGUI()
    {
        // Only inner lines are drawn, placed by integer division. For example, 3 columns on a
        // 1920-wide screen draw lines at x=640 and x=1280. Counts below 2 draw nothing.
        for (int i = 1; i < m_columnsCount; i++)
        {
            Vector2 a = new Vector2(i * Screen.width / m_columnsCount, Screen.height);
            Vector2 b = new Vector2(i * Screen.width / m_columnsCount, 0);

            Drawing.DrawLine(a, b, color, width);
        }

        for (int i = 1; i < m_linesCount; i++)
        {
            Vector2 a = new Vector2(Screen.width, i * Screen.height / m_linesCount);
            Vector2 b = new Vector2(0, i * Screen.height / m_linesCount);

            Drawing.DrawLine(a, b, color, width);
        }
    }
}
