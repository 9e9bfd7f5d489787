/*
 * Reads the first touch each frame and raises one static event for the dominant axis of a swipe,
 * if that direction is enabled in the inspector. A swipe counts once the drag from its start point
 * reaches 200 pixels. After firing, the start resets to the current touch position, so a continued
 * drag can fire again.
 */
using UnityEngine;

public class SwipeController : MonoBehaviour 
{
	public delegate void SwipeAction();

	/// <summary>
	/// Compared with the squared length to avoid a square root; 40000 is 200 squared.
	/// </summary>
	private static int MIN_SWIPE_SQR_DISTANCE = 40000;

	[SerializeField] private bool m_checkSwipeUp  = false;
	[SerializeField] private bool m_checkSwipeDown  = false;
	[SerializeField] private bool m_checkSwipeLeft  = false;
	[SerializeField] private bool m_checkSwipeRight  = false;

	private bool m_isEndPosition;
	private bool m_isMove;

	private Vector2 m_firstPressPos;
	private Vector2 m_secondPressPos;
	private Vector2 m_currentSwipe;

	private Vector2 m_newMovePosition;

	public static event SwipeAction SwipeUp;
	public static event SwipeAction SwipeDown;
	public static event SwipeAction SwipeLeft;
	public static event SwipeAction SwipeRight;

	private void Update()
	{
		GetSwipeDirection();
	}

	public void GetSwipeDirection()
	{
		Vector2 swipe = GetSwipe();
		
		if (swipe == Vector2.zero)
		{
			return;
		}
		
		// Ties go to the vertical branch, so a swipe of (300, -300) is reported as down.
		if (Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y))
		{
			if (swipe.x > 0)
			{
				if (m_checkSwipeRight)
				{
					// The event is invoked directly, so an enabled direction needs at least one
					// subscriber when a swipe fires.
					SwipeRight();
				}
			}
			else
			{
				if (m_checkSwipeLeft)
				{
					SwipeLeft();
				}
			}
		}
		else
		{
			if (swipe.y > 0)
			{
				if (m_checkSwipeUp)
				{
					SwipeUp();
				}
			}
			else
			{
				if (m_checkSwipeDown)
				{
					SwipeDown();
				}
			}
		}
	}

	private void SetStartPressPos(Vector2 pos)
	{
		m_firstPressPos = new Vector2(pos.x, pos.y);
		m_isEndPosition = false;
	}

	private Vector2 GetSwipe()
	{
		if (Input.touches.Length > 0)
		{
			Touch currentTouch = Input.GetTouch(0);

			if (currentTouch.phase == TouchPhase.Began)
			{
				SetStartPressPos(currentTouch.position);
			}
			else if (m_isEndPosition)
			{
				// Runs on the frame after a swipe, moving the start to where the finger now is.
				SetStartPressPos(currentTouch.position);
			}

			if (currentTouch.phase == TouchPhase.Ended)
			{
				m_firstPressPos = Vector2.zero;
				m_secondPressPos = Vector2.zero;
			}

			// A swipe marks the end position, so the drag goes on from where it fired.
			if (!m_isMove && (currentTouch.phase == TouchPhase.Moved) && !m_isEndPosition)
			{
				m_secondPressPos = new Vector2(currentTouch.position.x, currentTouch.position.y);

				m_currentSwipe = new Vector2(m_secondPressPos.x - m_firstPressPos.x, m_secondPressPos.y - m_firstPressPos.y);
				
				if (m_currentSwipe.sqrMagnitude < MIN_SWIPE_SQR_DISTANCE)
				{
					return Vector2.zero;
				}

				// Until the next frame resets the start, no further swipe is measured.
				m_isEndPosition = true;
				return m_currentSwipe;
			}
			return Vector2.zero;
		}
		return Vector2.zero;
	}
}
