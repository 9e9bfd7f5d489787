/*
 * Test values for the opponent, kept in 0..1 by the inspector.
 */
using UnityEngine;

[System.Serializable]
public class EnemyResultsPreset
{
    [Range(0, 1)]
    public float startResult;
    [Range(0, 1)]
    public float[] results;
}
