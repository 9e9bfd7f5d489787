/*
 * Translates the tags of zone colliders crossing this line into GridControl calls. Entering
 * GoodStopZone or AwesomeGasZone enters a red or green zone, and AwesomeStopZone sets IsAwesome.
 * Leaving AwesomeGasZone clears IsAwesome, and leaving AwesomeStopZone or GoodGasZone ends the
 * part.
 */
using UnityEngine;

public class Line : MonoBehaviour
{
	[SerializeField]
	private GridControl m_grid;

	private void OnTriggerEnter2D(Collider2D collider)
	{
		switch (collider.tag)
		{
		case "GoodStopZone":
			m_grid.EnterZone(true);
			break;
		case "AwesomeStopZone":
			m_grid.IsAwesome = true;
			break;
		case "AwesomeGasZone":
			m_grid.EnterZone(false);
			break;
		case "PenultimateRedZone":
			m_grid.PenultimateZoneItem(true);
			break;
		case "PenultimateGreenZone":
			m_grid.PenultimateZoneItem(false);
			break;
		}
	}

	private void OnTriggerExit2D(Collider2D collider)
	{
		switch (collider.tag)
		{
		case "AwesomeStopZone":
			m_grid.ExitZone();
			break;
		case "AwesomeGasZone":
			m_grid.IsAwesome = false;
			break;
		case "GoodGasZone":
			m_grid.ExitZone();
			break;
		}
	}
}
