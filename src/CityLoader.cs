/*
 * Sets the city background sprites each time the main controller reports a loaded stage pack, and
 * subscribes only while enabled. A sprite name is the stage index, capped at 2, followed by a
 * variant digit of 0 or 1.
 */
using UnityEngine;

public class CityLoader : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer[] m_spriteRenderers;
    [SerializeField]
    private bool m_isMenu;

    private void OnEnable()
    {
        MainController.StagePackLoadedEvent += SetActiveCity;
    }

    private void OnDisable()
    {
        MainController.StagePackLoadedEvent -= SetActiveCity;
    }

    public void SetActiveCity()
    {
        int currentCityDataIndex = ProfileController.Instance.CareerNumberOfStage;
        if (currentCityDataIndex > 2)
        {
            currentCityDataIndex = 2;
        }
        // With int arguments Random.Range excludes the upper bound, so this gives 0 or 1. The
        // second renderer gets the other variant: at stage 2 with randomIndex 1, the names are
        // "21" and "20".
        int randomIndex = Random.Range(0,2);
        if (m_isMenu)
        {
            m_spriteRenderers[0].sprite = ResourcesManager.Instance.GetCitySpriteByName(currentCityDataIndex.ToString() + randomIndex.ToString());
        } else
        {
            m_spriteRenderers[0].sprite = ResourcesManager.Instance.GetCitySpriteByName(currentCityDataIndex.ToString() + randomIndex.ToString());
            m_spriteRenderers[1].sprite = ResourcesManager.Instance.GetCitySpriteByName(currentCityDataIndex.ToString() + (1-randomIndex).ToString());
        }
        
    }
}
