/*
 * Flies a pooled icon from where it stands when StartFlying is called to a target over 0.8
 * seconds. Near the end it shrinks the icon, then returns it with Recycle.
 */
using UnityEngine;

public class FlyingIconController : MonoBehaviour {

	private bool m_isFlying;
	private float m_fixedTime = 0.8f;
	private float m_currentTime;
	
	private Vector3 m_startPosition;
	private Vector3 m_targetPosition;

	private void Update ()
	{
		if (m_isFlying)
		{
			MoveToTarget();
			CheckToDecreaseScale();
			CheckToRecycle();
		}
	}

	private void CheckToRecycle()
	{
		// Only the x coordinate is tested. For example, with a target x of 500, the icon is
		// recycled once x reaches 495.
		if (transform.position.x >= m_targetPosition.x * 0.99f)
		{
			gameObject.Recycle();
		}
	}

	private void CheckToDecreaseScale()
	{
		if (transform.position.x >= m_targetPosition.x * 0.9f)
		{
			// Starting from 90% of the target x (450 for 500), each frame takes away about
			// deltaTime of the remaining scale.
			transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, Time.deltaTime);
		}
	}

	private void MoveToTarget()
	{
		m_currentTime += Time.deltaTime;
		// The clamp holds t at 1 after 0.8 seconds, so the icon stays on the target until it is
		// recycled.
		transform.position = Vector3.Lerp(m_startPosition, m_targetPosition, Mathf.Clamp((m_currentTime/m_fixedTime),0f,1f) );
	}

	public void StartFlying(Vector3 targetPosition)
	{
		m_isFlying = true;
		m_startPosition = transform.position;
		m_targetPosition = targetPosition;
		m_currentTime = 0;
		// The scale is reset because a pooled instance may still be shrunk from its previous
		// flight.
		transform.localScale = Vector3.one;
	}
}
