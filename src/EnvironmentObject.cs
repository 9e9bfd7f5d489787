/*
 * Serializable inspector settings for one environment object used by TempEnvironmentControl.
 */
using System;
using UnityEngine;

[Serializable]
public class EnvironmentObject
{
    public EnvironmentObjectName name;
    public bool isPrefab;
    [Range(0f, 1f)]
    public float chanceToShow;
    [Range(0f, 2f)]
    public float speed;
}
