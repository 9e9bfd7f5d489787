/*
 * Toggles a pause flag on each OnPause call and sets Time.timeScale to 0 or 1, so everything
 * scaled by deltaTime stops while the game is paused.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Pause : MonoBehaviour
{
    #region Fields

    private bool m_isPause;

    #endregion

    #region Properties

    public bool IsPause { get { return m_isPause; } }

    #endregion

    #region Methods
    void Start()
    {

    }
    void Update()
    {

    }

    public void OnPause()
    {
        m_isPause = !m_isPause;
        
        if (m_isPause)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    #endregion
}
