/*
 * Serializable player profile: currency balances, career progress, level and energy, yacht
 * specifications keyed by int, and per-zone lists of production, race, level and upgrade state,
 * plus hint and tutorial flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public struct ProfileStruct {
    public int softCurrency;
    public int hardCurrency;
    public int reputationCurrency;
    public int currentYachtId;
    public int careerNumberOfStage;
    public int careerNumberOfEnemy;
    public int careerNumberTotal;
    public int isShowResultCareerDialog;
    public int experience;
    public int currentLevel;
    public int energyCount;
    public DateTime lastEnergyTime;
    public Dictionary<int, YachtSpecification> yachtsList;
    public bool rateAppStatus;
    public int storyIndex;
    public List<DateTime> lastProductionTimesForEachZone;
    public List<int> producedResourcesForEachZone;
    public List<int> singleRaceProgressForEachZone;
    public List<int> levelsForEachZone;
    public List<bool> upgradeFinishedForEachZone;
    public List<bool> upgradeCompletedForEachZone;
    public List<DateTime> finishUpgradeTimesForEachZone;
    public List<int> completedHints;
    public bool tutorialCompleted;
}

/// <summary>
/// Holds one yacht's specification values as a single int array.
/// </summary>
[Serializable]
public struct YachtSpecification {
    public int[] specificationList;
}

[Serializable]
public enum SpecType {
    MaxSpeed,
    Acceleration,
    Nitrous
}

/// <summary>
/// Values run backwards, so A is 4 and E is 0; an earlier class letter gives a larger number.
/// </summary>
public enum YachtClass {
    A = 4, 
    B = 3, 
    C = 2, 
    D = 1, 
    E = 0
}
