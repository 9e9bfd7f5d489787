/*
 * Checks map zones (filling, collecting, upgrading), spending and refilling energy, and the
 * dialogs the menu shows after career wins and stories. Most tests build the profile directly
 * through Player, save it and reload the menu. They then drive the screens with Kit.Run commands
 * and match the printed screen lines from Kit.Screen.
 */
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class MapEnergyTests
{
    private const string MAP = "click Canvas/BottomPanel/Main/MapButton";
    /// <summary>
    /// Ends in a slash so child paths can be appended to it.
    /// </summary>
    private const string ZONE0 = "Canvas/Map/Panel/Content/Zones/Zone0/";
    private const string STORY_RACE = "click Canvas/Dialog/Panel/RaceButton";

    /// <summary>
    /// The menu loaded again after `wins` career wins (one zone each), as a career race's finish leaves the profile.
    /// </summary>
    private static void Player(int wins, int showResult = 0, int zone0Produced = 0, int story = 1)
    {
        // Boot empties the save folder, so every Player call starts from a new profile whatever
        // ran before.
        Kit.Boot();
        ProfileModel profile = ProfileController.Instance;
        // Calls InitNewZone for zones 0 to wins-1 at the current host time, so their timers run
        // from setup.
        for (int i = 0; i < wins; i++)
        {
            profile.CompleteRaceCareer();
            profile.InitNewZone(i, Host.Now);
        }
        // Zone 0 is set up only by the loop, so its produced amount is set only after at least one
        // win.
        if (wins > 0)
        {
            profile.SetProducedResources(0, zone0Produced);
        }
        profile.IsShowResultCareerDialog = showResult;
        profile.SetStoryIndex(story);
        profile.TutorialCompleted = true;
        // Saved before the load command, so the file holds these changes when the menu starts
        // again.
        profile.Save();
        Kit.Run("load Menu", "wait 1.2");
    }

    [Fact]
    public void M7_ZoneFillsToCapacityAndCollectAddsSoft()
    {
        Player(1);
        // About a minute with the map open gives 10 in storage; the 900 s away then brings it to
        // 100, shown as Full.
        Kit.Run(MAP, "wait 61.2");
        Assert.Contains(ZONE0 + "Resource/Income/Panel/Storage/Value/Text = 10", Kit.Screen());
        Kit.Run("click Canvas/Map/BackButton", "away 900", MAP, "wait 1.2");
        Assert.Contains(ZONE0 + "Resource/Income/Panel/Timer/Text = Full", Kit.Screen());
        Assert.Contains(ZONE0 + "Resource/Income/Panel/Storage/Value/Text = 100", Kit.Screen());
        // Collecting moves all 100 into soft currency, which a new profile starts at 0 (see
        // M1_BootShowsTheMainScreen), and empties the storage.
        Kit.Run("click " + ZONE0 + "Resource/Income", "wait 1.2");
        Assert.Contains("Canvas/Top/Soft/Value = 100", Kit.Screen());
        Assert.Contains(ZONE0 + "Resource/Income/Panel/Storage/Value/Text = 0", Kit.Screen());
        Assert.False(Host.Find("Canvas/Map/FlyingIcon(Clone)").activeSelf);
    }

    [Fact]
    public void M8_ZoneUpgradeTakesReputationRunsItsTimerAndFinishesByHard()
    {
        Player(1);
        // Upgrading leaves reputation at 0 and starts a timer that reads 00:00:58 after the 0.5 s
        // and 1.2 s waits.
        Kit.Run(MAP, "wait 0.5", "click " + ZONE0 + "Resource/Level", "click Canvas/Map/Panel/UpgradeZone/Panel/UpgradeButton", "wait 1.2");
        Assert.Contains("Canvas/Map/Panel/Reputation/Value = 0", Kit.Screen());
        Assert.Contains(ZONE0 + "Upgrading/Timer = 00:00:58", Kit.Screen());
        // Finishing early costs hard currency; after completing, the test expects 4 hard, level
        // badge 1 and 50 experience.
        Kit.Run("click " + ZONE0 + "Upgrading/FinishButton", "click " + ZONE0 + "Upgrading/CompleteButton", "wait 1.2");
        Assert.Contains("Canvas/Top/Hard/Value = 4", Kit.Screen());
        Assert.Contains(ZONE0 + "Resource/Level/Badge/Value = 1", Kit.Screen());
        Assert.Equal(50, ProfileController.Instance.Experience);
    }

    [Fact]
    public void M10_RaceCostsEnergyTimeAndAwayGiveItBackRefillAndVideoFillIt()
    {
        Kit.Boot();
        // Each story race takes one energy, so two races from 10 leave 8.
        Kit.Run("wait 1.2", STORY_RACE, "wait 3.5", "load Menu", "wait 1.2", STORY_RACE, "wait 3.5", "load Menu", "wait 1.2");
        Assert.Contains("Canvas/Top/Energy/Value = 8/10", Kit.Screen());
        // 430 s away brings back one point: 8 to 9.
        Kit.Run("away 430", "wait 0.1");
        Assert.Contains("Canvas/Top/Energy/Value = 9/10", Kit.Screen());
        Kit.Run("click Canvas/Top/Energy", "click Canvas/EnergyRefill/BuyButton", "wait 1.2");
        Assert.Contains("Canvas/Top/Energy/Value = 10/10", Kit.Screen());
        Assert.Contains("Canvas/Top/Hard/Value = 1", Kit.Screen());
        // The third race takes energy from 10 to 9, and the rewarded video fills it back to 10.
        Kit.Run("pref IsRewardedVideo True", STORY_RACE, "wait 3.5", "load Menu", "wait 1.2", "click Canvas/Top/Energy",
            "click Canvas/EnergyRefill/VideoButton", "wait 0.1");
        Assert.Contains("Canvas/Top/Energy/Value = 10/10", Kit.Screen());
        Assert.True(Kit.Printed("The ad was successfully shown."));
    }

    [Fact]
    public void M12_BackFromCareerRaceShowsThatRivalsDialogAndTheRatePromptAtTwoWins()
    {
        // Two wins with result dialog 1 show Lucy's dialog and the rate prompt together.
        Player(2, 1);
        string screen = Kit.Screen();
        Assert.Contains("Canvas/Dialog/Panel/Name = Lucy", screen);
        Assert.Contains("Canvas/Dialog/Panel/Text = You were lucky today.", screen);
        Assert.Contains("Canvas/RateApp/Panel/RateButton/Text = Rate", screen);
        Kit.Run("click Canvas/RateApp/Panel/RateButton", "click Canvas/Dialog/Panel/ContinueButton", "wait 0.1");
        Assert.True(ProfileController.Instance.RateAppStatus);
        Assert.DoesNotContain("Canvas/Dialog/Panel", Kit.Screen());
        Assert.DoesNotContain("Canvas/RateApp/Panel", Kit.Screen());
    }

    [Fact]
    public void M13_NewProfileStoryStartsTheTutorialRaceThenTheNextStory()
    {
        Kit.Boot();
        Kit.Run("wait 1.2");
        Assert.Contains("Canvas/Dialog/Panel/Text = Welcome to the harbor! Take my yacht and try a race.", Kit.Screen());
        // The scene command's output is read as the last printed line.
        Kit.Run(STORY_RACE, "wait 3.5", "scene");
        Assert.Equal(RaceType.Tutorial, DataOfGame.Instance.RaceType);
        Assert.Equal(TutorialStatus.WavesTutorial, DataOfGame.Instance.TutorialStatus);
        Assert.Equal("Game", Kit.Lines[Kit.Lines.Count - 1]);
        ProfileController.Instance.AddCurrency(5000, CurrencyType.Soft, false);
        ProfileController.Instance.Save();
        Kit.Run("load Menu", "wait 1.2");
        Assert.Contains("Canvas/Dialog/Panel/Text = Great race! Spend your prize on a yacht of your own.", Kit.Screen());
        Assert.Contains("Canvas/Dialog/Panel/ContinueButton/Text = Continue", Kit.Screen());
    }

    [Fact]
    public void UpgradedFullZoneFillsToItsNewCapacityAndUpgradesNeedReputationAndHard()
    {
        // Zone 0 starts full at 100. Removing 6 hard leaves too little to finish early, so Finish
        // brings up only the warning while the timer runs on.
        Player(1, 0, 100);
        ProfileController.Instance.RemoveCurrency(6, CurrencyType.Hard);
        Kit.Run(MAP, "wait 0.5", "click " + ZONE0 + "Resource/Level", "click Canvas/Map/Panel/UpgradeZone/Panel/UpgradeButton",
            "click " + ZONE0 + "Upgrading/FinishButton", "wait 1.2");
        Assert.Contains(ZONE0 + "Upgrading/Timer = 00:00:58", Kit.Screen());
        Assert.Contains("Canvas/Warning/Panel/Title = Not enough money", Kit.Screen());
        // After 60 s the upgrade completes without hard. The income timer then reads 53 s, and 55
        // s later storage holds 110, ten more than the starting 100.
        Kit.Run("click Canvas/Warning/Panel/CloseButton", "wait 60", "click " + ZONE0 + "Upgrading/CompleteButton", "wait 1.2");
        Assert.Contains(ZONE0 + "Resource/Income/Panel/Timer/Text = 00:00:53", Kit.Screen());
        Kit.Run("wait 55");
        Assert.Contains(ZONE0 + "Resource/Income/Panel/Storage/Value/Text = 110", Kit.Screen());
        Assert.Contains(ZONE0 + "Resource/Income/Panel/Timer/Text = Full", Kit.Screen());
        // With reputation 0 the button is not interactable, so the click only prints a message and
        // the level stays 1.
        Kit.Run("click " + ZONE0 + "Resource/Level", "click Canvas/Map/Panel/UpgradeZone/Panel/UpgradeButton");
        Assert.True(Kit.Printed("UpgradeButton is not active or not interactable"));
        Assert.Contains(ZONE0 + "Resource/Level/Badge/Value = 1", Kit.Screen());
        Assert.Equal(0, ProfileController.Instance.ReputationCurrency);
    }

    [Fact]
    public void EnergyWhileAwayStopsAtMaxAndRefillNeedsLessThanFullAndEnoughHard()
    {
        Kit.Boot();
        // The first Buy comes at 10/10 and is refused; the two races then take energy to 8.
        Kit.Run("wait 1.2", "click Canvas/Top/Energy", "click Canvas/EnergyRefill/BuyButton", "click Canvas/EnergyRefill/CloseButton",
            STORY_RACE, "wait 3.5", "load Menu", "wait 1.2", STORY_RACE, "wait 3.5", "load Menu", "wait 1.2");
        Assert.True(Kit.Printed("BuyButton is not active or not interactable"));
        // With 2 hard removed, Buy warns of too little money and energy stays at 8.
        ProfileController.Instance.RemoveCurrency(2, CurrencyType.Hard);
        Kit.Run("click Canvas/Top/Energy", "click Canvas/EnergyRefill/BuyButton", "wait 1.2");
        Assert.Contains("Canvas/Warning/Panel/Title = Not enough money", Kit.Screen());
        Assert.Contains("Canvas/Top/Energy/Value = 8/10", Kit.Screen());
        // 5000 s away is more than ten times the 430 s that gave one point in M10, yet energy
        // stops at 10.
        Kit.Run("away 5000", "wait 0.1");
        Assert.Contains("Canvas/Top/Energy/Value = 10/10", Kit.Screen());
        Assert.Equal(10, ProfileController.Instance.EnergyCount);
    }

    [Fact]
    public void CareerResultDialogsAndRatePromptOnlyAtTheirWins()
    {
        // Each Player call boots a new save. Across these cases and M12, the rate prompt appears
        // at 2 and 5 wins with dialog 1, but not at 3 wins or with dialog 2.
        Player(2, 2);
        Assert.Contains("Canvas/Dialog/Panel/Text = Upgrade your yacht and try again.", Kit.Screen());
        Assert.DoesNotContain("Canvas/RateApp/Panel", Kit.Screen());
        Player(3, 1);
        Assert.Contains("Canvas/Dialog/Panel/Name = Max", Kit.Screen());
        Assert.DoesNotContain("Canvas/RateApp/Panel", Kit.Screen());
        Player(5, 1);
        Assert.Contains("Canvas/RateApp/Panel/LaterButton/Text = Later", Kit.Screen());
        Kit.Run("click Canvas/RateApp/Panel/LaterButton", "wait 0.1");
        Assert.DoesNotContain("Canvas/RateApp/Panel", Kit.Screen());
        Assert.False(ProfileController.Instance.RateAppStatus);
    }

    [Fact]
    public void StoryPastTheLastOneStartsWithoutADialog()
    {
        Player(15, 0, 0, 2);
        Assert.Contains("Canvas/Dialog/Panel/Text = You beat every rival. The sea is yours!", Kit.Screen());
        Kit.Boot("Menu", true);
        Kit.Run("wait 1.2");
        Assert.DoesNotContain("Canvas/Dialog/Panel", Kit.Screen());
        Assert.Contains("Canvas/Top/Energy/Value = 10/10", Kit.Screen());
    }
}
