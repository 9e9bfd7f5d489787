using UnityEngine;
using Xunit;

[Collection("Engine")]
public class MapEnergyTests
{
    private const string MAP = "click Canvas/BottomPanel/Main/MapButton";
    private const string ZONE0 = "Canvas/Map/Panel/Content/Zones/Zone0/";
    private const string STORY_RACE = "click Canvas/Dialog/Panel/RaceButton";

    /// <summary>
    /// A returning player back in the menu after `wins` career wins (one zone each) and the last career race's result.
    /// </summary>
    private static ProfileModel Player(int wins, int showResult = 0, int zone0Produced = 0)
    {
        Kit.Boot();
        ProfileModel profile = ProfileController.Instance;
        for (int i = 0; i < wins; i++)
        {
            profile.CompleteRaceCareer();
            profile.InitNewZone(i, Host.Now);
        }
        if (wins > 0)
        {
            profile.SetProducedResources(0, zone0Produced);
        }
        profile.IsShowResultCareerDialog = showResult;
        profile.TutorialCompleted = true;
        profile.Save();
        Kit.Boot("Menu", true);
        Kit.Run("wait 1.2");
        return ProfileController.Instance;
    }

    [Fact]
    public void M7_ZoneFillsToCapacityAndCollectAddsSoft()
    {
        Player(1);
        Kit.Run(MAP, "wait 61.2");
        Assert.Contains(ZONE0 + "Resource/Income/Panel/Storage/Value/Text = 10", Kit.Screen());
        Kit.Run("click Canvas/Map/BackButton", "away 900", MAP, "wait 1.2");
        Assert.Contains(ZONE0 + "Resource/Income/Panel/Timer/Text = Full", Kit.Screen());
        Assert.Contains(ZONE0 + "Resource/Income/Panel/Storage/Value/Text = 100", Kit.Screen());
        Kit.Run("click " + ZONE0 + "Resource/Income", "wait 1.2");
        Assert.Contains("Canvas/Top/Soft/Value = 100", Kit.Screen());
        Assert.Contains(ZONE0 + "Resource/Income/Panel/Storage/Value/Text = 0", Kit.Screen());
        Assert.NotNull(Host.Find("Canvas/Map/FlyingIcon(Clone)"));
    }

    [Fact]
    public void M8_ZoneUpgradeTakesReputationRunsItsTimerAndFinishesByHard()
    {
        Player(1);
        Kit.Run(MAP, "wait 0.5", "click " + ZONE0 + "Resource/Level", "click Canvas/Map/Panel/UpgradeZone/Panel/UpgradeButton", "wait 1.2");
        Assert.Contains("Canvas/Map/Panel/Reputation/Value = 0", Kit.Screen());
        Assert.Contains(ZONE0 + "Upgrading/Timer = 00:00:58", Kit.Screen());
        Kit.Run("click " + ZONE0 + "Upgrading/FinishButton", "click " + ZONE0 + "Upgrading/CompleteButton", "wait 1.2");
        Assert.Contains("Canvas/Top/Hard/Value = 4", Kit.Screen());
        Assert.Contains(ZONE0 + "Resource/Level/Badge/Value = 1", Kit.Screen());
        Assert.Equal(50, ProfileController.Instance.Experience);
    }

    [Fact]
    public void M10_RaceCostsEnergyTimeAndAwayGiveItBackRefillAndVideoFillIt()
    {
        Kit.Boot();
        Kit.Run("wait 1.2", STORY_RACE, "wait 3.5", "load Menu", "wait 1.2", STORY_RACE, "wait 3.5", "load Menu", "wait 1.2");
        Assert.Contains("Canvas/Top/Energy/Value = 8/10", Kit.Screen());
        Kit.Run("away 430", "wait 0.1");
        Assert.Contains("Canvas/Top/Energy/Value = 9/10", Kit.Screen());
        Kit.Run("click Canvas/Top/Energy", "click Canvas/EnergyRefill/BuyButton", "wait 1.2");
        Assert.Contains("Canvas/Top/Energy/Value = 10/10", Kit.Screen());
        Assert.Contains("Canvas/Top/Hard/Value = 1", Kit.Screen());
        Kit.Run("pref IsRewardedVideo True", STORY_RACE, "wait 3.5", "load Menu", "wait 1.2", "click Canvas/Top/Energy",
            "click Canvas/EnergyRefill/VideoButton", "wait 0.1");
        Assert.Contains("Canvas/Top/Energy/Value = 10/10", Kit.Screen());
        Assert.True(Kit.Printed("The ad was successfully shown."));
    }

    [Fact]
    public void Explore()
    {
        foreach (var (dir, wins, result) in new[] { ("win2", 2, 1), ("lose1", 1, 2), ("win1", 1, 1), ("win5", 5, 1), ("end", 15, 0) })
        {
            Kit.Boot();
            ProfileModel profile = ProfileController.Instance;
            for (int i = 0; i < wins; i++)
            {
                profile.CompleteRaceCareer();
                profile.InitNewZone(i, Host.Now);
            }
            profile.IsShowResultCareerDialog = result;
            profile.TutorialCompleted = true;
            if (wins == 15) profile.SetStoryIndex(2);
            profile.Save();
            System.IO.Directory.CreateDirectory("/tmp/mv-" + dir);
            System.IO.File.Copy(Kit.DataPath + "/playerInfo.dat", "/tmp/mv-" + dir + "/playerInfo.dat", true);
        }
    }
}
