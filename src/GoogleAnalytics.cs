/*
 * Starts a GoogleAnalyticsV4 session on Start and logs a "Start Session" screen.
 */
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	[SerializeField]
	private GoogleAnalyticsV4 analytics;

	void Start()
	{
		analytics.StartSession();
		analytics.LogScreen("Start Session");
	}		
}
