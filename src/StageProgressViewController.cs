/*
 * Renders one career stage on the map as a row of marker images plus an icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageProgressViewController : MonoBehaviour
{
    [SerializeField] private Sprite m_completedSprite;
    [SerializeField] private Sprite m_currentSprite;
    [SerializeField] private Sprite m_emptySprite;
    [SerializeField] private Image[] m_careerProgresOnMapImages;
    [SerializeField] private bool m_isChangableIcon;
    [SerializeField] private Image m_icon;
    [SerializeField] private Color m_completedStageColor;

    public void UpdateStageProgressView(bool isThisStageReached = false, int countOfEnemiesInThisStage = 0, int currentStageProgress = 0)
    {
        // Slots beyond the stage's enemy count are hidden. Shown slots are completed below the
        // progress index, current at it and empty after it; if the stage is not reached, all shown
        // slots are empty. Example: 4 enemies, progress 2, reached gives completed, completed,
        // current, empty.
        for (int i = 0; i < m_careerProgresOnMapImages.Length; i++)
        {
            if (i < countOfEnemiesInThisStage)
            {
                m_careerProgresOnMapImages[i].gameObject.SetActive(true);
                if (i < currentStageProgress && isThisStageReached)
                {
                    m_careerProgresOnMapImages[i].sprite = m_completedSprite;
                }
                else if (i == currentStageProgress && isThisStageReached)
                {
                    m_careerProgresOnMapImages[i].sprite = m_currentSprite;
                }
                else
                {
                    m_careerProgresOnMapImages[i].sprite = m_emptySprite;
                }
            }
            else
            {
                m_careerProgresOnMapImages[i].gameObject.SetActive(false);
            }
        }
        
        // With the default arguments, count 0 and progress 0 satisfy this test, so a changeable
        // icon takes the completed color even for an unreached stage.
        if (m_isChangableIcon && countOfEnemiesInThisStage <= currentStageProgress)
        {
            m_icon.color = m_completedStageColor;
        }
        else
        {
            m_icon.color = Color.white;
        }
    }
}
