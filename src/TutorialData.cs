/*
 * Serializable tutorial text that nests hint data in dialog lines, plus a four-value tutorial
 * status enum.
 */
using UnityEngine;

[System.Serializable]
public struct TutorialData {
    public HintData[] hintData;
}

[System.Serializable]
public struct HintData {
    public HintDialogsData[] hintDialogsData;
}

[System.Serializable]
public struct HintDialogsData {
    public string text;
}

public enum TutorialStatus{
    WavesTutorial,
    GameStartTutorial,
    Completed,
    NotCompleted
}
