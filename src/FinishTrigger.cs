/*
 * When a collider tagged "Player" enters, the race is finished through GameControl. When it
 * leaves, the time scale returns to 1 and the statistics screen is opened and filled.
 */
using UnityEngine;

public class FinishTrigger : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            GameControl.Instance.FinishRace();
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            Time.timeScale = 1f;
            GameUI.Instance.StatisticUI.Open();
            GameUI.Instance.StatisticUI.SetData();
        }
    }
}
