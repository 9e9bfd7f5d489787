/*
 * Logs two Firebase events for a won career race: CAMP_ plus the zone number, and SING_ plus the
 * zone number with the progress under COUNT. Losses log nothing.
 */
using Firebase.Analytics;
using UnityEngine;

public static class AnalyticsModel
{
	public static void CareerRaceFinished(int numberOfZone,bool isPlayerWin,int singleRaceProgress)
	{
		if (isPlayerWin)
		{
			FirebaseAnalytics.LogEvent(
			  "CAMP_" + numberOfZone);
			FirebaseAnalytics.LogEvent(
			  "SING_" + numberOfZone, "COUNT", singleRaceProgress.ToString());

			Debug.Log("CAMP_" + numberOfZone);
		}
	}
}
