/*
 * A ScriptableObject asset lists stages; each stage holds per-opponent lists of yacht IDs, upgrade
 * arrays and difficulties, plus a path string.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListOfStages : ScriptableObject
{
    public List<Stage> itemList;
}
[System.Serializable]
public class ArrayOfUpgrades
{
	public int[] upgrades;

	public ArrayOfUpgrades()
	{
		// One upgrade slot per SpecType value, so the array length follows that enum.
		upgrades = new int[System.Enum.GetValues(typeof(SpecType)).Length];
	}
}
[System.Serializable]
public class Stage
{
    public string name = "New Stage";
    public List<int> opponentsYachtsID;
	public List<ArrayOfUpgrades> opponentsYachtsUpgrade;
    public List<float> difficultyOfOpponents;
    public float singleDifficulties;
    public string listOfYachtsPath;
}
