/*
 * Listens for GameControl.FinishRaceEvent and, for career races, passes the zone number, the win
 * flag and that zone's single-race progress to AnalyticsModel. Single races are received but send
 * nothing.
 */
using UnityEngine;

public class AnalyticsController : MonoBehaviour
{
	private void OnEnable()
	{
		GameControl.FinishRaceEvent += SendFinishRaceAnalytics;
	}
	private void OnDisable()
	{
		GameControl.FinishRaceEvent -= SendFinishRaceAnalytics;
	}

	private void SendFinishRaceAnalytics(bool isPlayerWin, bool isCareer)
	{
		if (DataOfGame.Instance != null)
		{
			if (DataOfGame.Instance.RaceType == RaceType.Career)
			{
				int singleRaceProgressOfSelectedCareerZone = 0;

				// Zone numbers index SingleRaceProgress from 1, so zone 3 reads element 2, and
				// zone 0 reports a progress of 0.
				if (DataOfGame.Instance.NumberOfZone != 0)
					singleRaceProgressOfSelectedCareerZone = ProfileController.Instance.SingleRaceProgress[DataOfGame.Instance.NumberOfZone - 1];

				AnalyticsModel.CareerRaceFinished(DataOfGame.Instance.NumberOfZone, isPlayerWin, singleRaceProgressOfSelectedCareerZone);
			}
			else if(DataOfGame.Instance.RaceType == RaceType.Single)
			{
				
			}
		}
		
	}
}
