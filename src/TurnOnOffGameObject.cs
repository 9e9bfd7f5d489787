/*
 * Toggles every object in the list once Switch has been called m_tapCount times within a window of
 * 0.5 seconds per required tap. Update clears the tap count when the timer is active and Launch
 * returns true.
 */
using UnityEngine;

public class TurnOnOffGameObject : MonoBehaviour {

    [SerializeField] private int m_tapCount = 1;
    [SerializeField] private GameObject[] objects;

    private int m_currentTapCount;
    private Timer m_tapTimer;
    private bool m_state;

    // Start is called before the first frame update
    private void Start() {
        // With a single required tap no timer is created, and every later use of m_tapTimer first
        // checks m_tapCount != 1.
        if(m_tapCount != 1) m_tapTimer = new Timer(false);
    }

    // Update is called once per frame
    private void Update() {
        if(m_tapCount != 1 && m_tapTimer.IsActive() && m_tapTimer.Launch()) {
            m_currentTapCount = 0;
        }
    }

    public void Switch() {
        // For example, with m_tapCount 3, the first call starts a 1.5 second timer and counts 1,
        // the second call counts 2, and the third call flips m_state and resets the count.
        if(m_tapCount != 1 && m_currentTapCount != m_tapCount - 1) {
            if(m_currentTapCount == 0) {
                m_tapTimer = new Timer(0.5f * m_tapCount, false);
                m_tapTimer.Play();
            }
            m_currentTapCount++;
            return;
        }

        m_state = !m_state;
        foreach(GameObject g in objects) g.SetActive(m_state);

        if(m_tapCount != 1) {
            m_tapTimer.Stop();
            m_currentTapCount = 0;
        }
    }

}
