/*
 * Serializable nesting: CareerDialog holds CareerData entries, each pairing an enemy name with
 * EnemyDialog text lines.
 */
using UnityEngine;

[System.Serializable]
public struct CareerDialog
{
    public CareerData[] careerData;
}

[System.Serializable]
public struct CareerData
{
    public string enemyName;
    public EnemyDialog[] enemyDialog;
}

[System.Serializable]
public struct EnemyDialog
{
    public string text;
}
