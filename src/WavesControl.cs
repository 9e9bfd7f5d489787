/*
 * Launches four waves as the player passes 5%, 20%, 40% and 70% of the race distance. Each call
 * launches at most one wave, so thresholds crossed together go out on successive frames.
 */
using UnityEngine;

/// <summary>
/// This class will be control everything that about waves
/// </summary>
public class WavesControl
{
    private int m_currentNumberOfWaves;

    private float[] m_positions = new float[4]
    {
        0.05f,
        0.2f,
        0.4f,
        0.7f,
    };

    public WavesControl()
    {
        m_currentNumberOfWaves = 0;
    }

    public void MoveWaves()
    {
        if (m_currentNumberOfWaves < m_positions.Length && StaticManagerGame.DISTANCE_OF_RACE * m_positions[m_currentNumberOfWaves] <= GameControl.Instance.PlayerYacht.Distance)
        {
            GameUI.Instance.Grid.LaunchWave();
            ++m_currentNumberOfWaves;
        }
    }
}
