/*
 * Serializable story dialogs, each giving a character name, text and career total.
 */
using UnityEngine;

[System.Serializable]
public struct StoryData {
    public StoryDialogsData[] storyDialogsData;
}

[System.Serializable]
public struct StoryDialogsData {
    public string characterName;
    public string text;
    public int careerNumberTotal;
}
