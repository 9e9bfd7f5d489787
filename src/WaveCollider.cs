/*
 * With m_isStart set, an exiting AwesomeGasZone reports a wave on screen. Otherwise, an exiting
 * GoodGasZone removes the oldest active wave.
 */
using UnityEngine;

public class WaveCollider : MonoBehaviour
{
	[SerializeField]
	private bool m_isStart;

	private void OnTriggerExit2D(Collider2D collider)
	{
		if (m_isStart)
		{
			if (collider.tag == "AwesomeGasZone")
			{
				GridControl.Instance.WaveIsOnScreen();
			}
		}
		else if (collider.tag == "GoodGasZone")
		{
			GridControl.Instance.RemoveOfWave();
		}
	}
}
