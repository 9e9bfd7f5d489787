/*
 * Fires an Inspector-assigned UnityEvent when InvokeEndShowAnimationEvent is called, to signal the
 * end of a show animation.
 */
using UnityEngine;
using UnityEngine.Events;

public class NotificationEventManager : MonoBehaviour
{
    [SerializeField]
    private UnityEvent m_endOfShowAnimationEvent;

    public void InvokeEndShowAnimationEvent()
    {
        m_endOfShowAnimationEvent.Invoke();
    }
}
