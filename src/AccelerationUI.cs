/*
 * Tracks whether a pointer is pressed on this UI element: the event system sets the flag on
 * pointer down and clears it on pointer up, and other code reads it through IsDown.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AccelerationUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private bool m_isDown;

    #region Properties
    public bool IsDown
    {
        get
        {
            return m_isDown;
        }
    }
    #endregion

    #region MonoBehaviour Methods
    private void Update()
    {
    }
    #endregion

    #region IPointerDownHandler | IPointerUpHandler
    public void OnPointerDown(PointerEventData eventData)
    {
        m_isDown = true;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        m_isDown = false;
    }
    #endregion
}
