/*
 * A ScriptableObject asset holding serializable zone records, each with a race limit, two Syverix
 * rewards, resource production and capacity, and upgrade costs.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListOfZones : ScriptableObject
{
    public List<Zone> itemList;
}
[System.Serializable]
public class Zone
{
    public int zoneID;
    public string name = "New zone";
    public int maxNumberOfRaces;
    public Syverix.Reward singleRaceReward;
    public Syverix.Reward careerRaceReward;
    public int producedTime;
    public int startProducedValue;
    public int maxCapacityOfResources;
    public int upgradePrice;
    public int upgradeTime;
    public int upgradeSkipPrice;
    public int upgradeExperience;
}
