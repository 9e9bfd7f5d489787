/*
 * Holds one scene-wide instance that hands out the wave-part notification, grid and statistics UI
 * set in the inspector. Awake registers the first instance, and any later one logs an error and
 * destroys its own game object.
 */
using UnityEngine;

public class GameUI : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private WavePartResultNotification m_wavePartResultNotification;
    [SerializeField]
    private GridControl m_grid;
    [SerializeField]
    private StatisticUI m_statisticIU;

    private static GameUI m_instance;

    #endregion

    #region Properties

    public static GameUI Instance { get { return m_instance; } }
    public WavePartResultNotification WavePartResultNotification { get { return m_wavePartResultNotification; } }
    public GridControl Grid { get { return m_grid; } }
    public StatisticUI StatisticUI { get { return m_statisticIU; } }

    #endregion

    private void Awake()
    {
        // Instance stays null until the first Awake runs, so a caller that reads it earlier gets
        // null.
        if (m_instance != null)
        {
            Debug.LogError("Dublication of Singleton");
            Destroy(gameObject);
        }
        else
            m_instance = this;
    }
}
