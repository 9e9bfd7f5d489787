/*
 * Moves two progress markers along a bar during the Race and Finish states by setting each
 * RectTransform's horizontal pivot to the fraction of the race distance that yacht has covered.
 */
using UnityEngine;

public class IndicatorOfPath : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private RectTransform m_displayPlayerYacht;
    [SerializeField]
    private RectTransform m_displayEnemyYacht;

    #endregion

    #region MonoBehaviour

    private void Update()
    {
        if(GameControl.Instance.RaceState == RaceState.Race || GameControl.Instance.RaceState == RaceState.Finish)
        {
            UpdatePassedDistanceOfPlayerYacht();
            UpdatePassedDistanceOfEnemyYacht();
        }
    }

    #endregion

    #region Methods

    private void UpdatePassedDistanceOfPlayerYacht()
    {
        // A distance of half DISTANCE_OF_RACE gives a pivot x of 0.5. The value is not clamped, so
        // a distance past the race length pushes the pivot beyond 1.
        m_displayPlayerYacht.pivot = new Vector2(GameControl.Instance.PlayerYacht.Distance / StaticManagerGame.DISTANCE_OF_RACE, m_displayPlayerYacht.pivot.y);
    }
    private void UpdatePassedDistanceOfEnemyYacht()
    {
        m_displayEnemyYacht.pivot = new Vector2(GameControl.Instance.EnemyYacht.Distance / StaticManagerGame.DISTANCE_OF_RACE, m_displayEnemyYacht.pivot.y);
    }
    #endregion
}
