/*
 * Builds the map zones by pairing each zone's fixed settings from the ListOfZones resource with
 * the player's saved state. The saved state arrives as parallel lists matched by index. The zone
 * count comes from lastProductionTime, so every other list and the resource must have at least
 * that many entries. Zones are grouped three to a stage.
 */
using UnityEngine;

using System.Collections.Generic;

public class ZoneModel
{
    private MapZone[] m_listOfZones;

    private const int ZONES_AT_STAGE = 3;

    public ZoneModel(List<System.DateTime> lastProductionTime, List<int> upgradeLevels, List<int> currentNumberOfRaces, List<int> currentProducedValue, List<bool> upgradeFinished, List<bool> upgradeCompleted, List<System.DateTime> finishUpgradeTime)
    {
        int numberOfZones = lastProductionTime.Count;
        ListOfZones list = Resources.Load("Data/ListOfZones") as ListOfZones;
        m_listOfZones = new MapZone[numberOfZones];

        for (int i = 0; i < numberOfZones; i++)
        {
            // Each zone gets new Reward copies, not the Reward objects held by the loaded data.
            m_listOfZones[i] = new MapZone(
                list.itemList[i].maxNumberOfRaces,
                list.itemList[i].producedTime,
                list.itemList[i].startProducedValue,
                list.itemList[i].maxCapacityOfResources,
                list.itemList[i].upgradePrice,
                list.itemList[i].upgradeTime,
                list.itemList[i].upgradeSkipPrice,
                list.itemList[i].upgradeExperience,
                new Syverix.Reward(
                    list.itemList[i].singleRaceReward
                    ),
                new Syverix.Reward(
                    list.itemList[i].careerRaceReward
                    )
                );

            // A saved race count above the zone's maximum is cut down to it; for example, 7 with a
            // maximum of 5 becomes 5. The caller's list is changed as well.
            if(currentNumberOfRaces[i] > list.itemList[i].maxNumberOfRaces)
            {
                currentNumberOfRaces[i] = list.itemList[i].maxNumberOfRaces;
            }

            m_listOfZones[i].CurrentNumberOfRaces = currentNumberOfRaces[i];
            m_listOfZones[i].CurrentProducedValue = currentProducedValue[i];
            m_listOfZones[i].LastProductionTime = lastProductionTime[i];
            // Runs once the race count, produced value and production time are in place, and
            // before the upgrade fields are set.
            m_listOfZones[i].CheckOverflowed();
            m_listOfZones[i].UpgradeLevel = upgradeLevels[i];
            m_listOfZones[i].UpgradeFinished = upgradeFinished[i];
            m_listOfZones[i].UpgradeCompleted = upgradeCompleted[i];
            m_listOfZones[i].FinishUpgradeTime = finishUpgradeTime[i];
        }
    }

    public MapZone[] GetListOfZone()
    {
        return m_listOfZones;
    }

    public int GetZoneStageIndex(int zoneIndex)
    {
        // Integer division: zones 0 to 2 are stage 0, zones 3 to 5 are stage 1, and zone 7 is
        // stage 2.
        var stageIndex = zoneIndex / ZONES_AT_STAGE;
        return stageIndex;
    }

}
