/*
 * Rebuilds a row of separator objects under this transform, in the editor as well as in play mode,
 * whenever m_shouldPlace is ticked. Each separator gets a pivot x equal to m_start plus m_step
 * times its index, and the flag is cleared afterwards so that each tick places them only once.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class EnergyCellSeparatorManager: MonoBehaviour
{
    [SerializeField]
    private GameObject m_separatorPrefab;
    [SerializeField]
    private int m_separatorsCount;
    [SerializeField]
    private float m_start;
    [SerializeField]
    private float m_step;
    [SerializeField]
    private bool m_shouldPlace;

    private void Update()
    {
        if (m_shouldPlace)
        {
            PlaceSeparators();
        }
    }

    private void PlaceSeparators()
    {
        foreach (var child in GetComponentsInChildren<Transform>())
        {
            // The list includes this object's own transform; anything named Separators is spared
            // while every other child is destroyed.
            if (child.name != "Separators")
            {
                // DestroyImmediate is needed because this also runs in edit mode.
                DestroyImmediate(child.gameObject);
            }
        }

        for (int i = 0; i < m_separatorsCount; i++)
        {
            var separator = Instantiate(m_separatorPrefab, transform);
            var rect = separator.GetComponent<RectTransform>();
            // For example, a start of 0.1 and a step of 0.2 give pivots 0.1, 0.3 and 0.5.
            rect.pivot = new Vector2(m_start + m_step * i, .5f);
            rect.anchoredPosition = Vector2.zero;
            rect.sizeDelta = Vector2.zero;
        }

        m_shouldPlace = false;
    }
}
