/*
 * Drives the running game through text commands and checks the resulting screen lines, printed log
 * lines and service objects, covering the tutorial hints, store purchases, notifications, sound
 * and debug prefs. Each test sets up a profile or boots fresh, then feeds Kit.Run command lists.
 * Their order matters, because every command acts on the scene the earlier ones left. Hint wraps a
 * command run and reads back the pop-up text, so a list of Hint calls records the hint after each
 * step in turn. Results are read through Kit.Screen, Kit.Printed and Kit.Lines, and through live
 * singletons such as ProfileController.Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The shared xUnit collection keeps these tests from running in parallel with others in it, since
/// they all drive the one engine host and its singletons.
/// </summary>
[Collection("Engine")]
public class ServicesTests
{
    /// <summary>
    /// Opens the store panel from the main screen; SOFT_PACK is the buy button of the first soft
    /// pack in that store.
    /// </summary>
    private const string STORE = "click Canvas/RightPanel/Panel/Main/StoreButton";
    private const string SOFT_PACK = "click Canvas/Store/Panel/Panels/Soft/Pack0/BuyButton";

    /// <summary>
    /// Runs the commands and gives the open hint's text after them, or null when no hint is shown.
    /// </summary>
    private static string Hint(params string[] commands)
    {
        Kit.Run(commands);
        // Takes the first screen line with the pop-up text prefix; when none is listed, the method
        // returns null.
        string line = Host.Screen().Find(l => l.StartsWith("Canvas/Hints/PopUp/Text = "));
        // The first "= " is the one that ends the prefix, so the text after it is kept whole even
        // if it holds its own "= ". For example, "Canvas/Hints/PopUp/Text = Go back." gives "Go
        // back.".
        return line == null ? null : line.Substring(line.IndexOf("= ") + 2);
    }

    /// <summary>
    /// A new profile back from the tutorial race, on the story dialog before the menu hints.
    /// </summary>
    private static void AfterTutorialRace()
    {
        // The setup sets story index 1 and adds the soft coins that the later Soft purchase step
        // in the menu hints pays with.
        Kit.Returning(profile =>
        {
            profile.SetStoryIndex(1);
            profile.AddCurrency(5000, CurrencyType.Soft, false);
        });
    }

    /// <summary>
    /// The Hard tap (6 of 30 gems) only warns and keeps the hint; the Soft one buys and the back-button hint follows.
    /// </summary>
    [Fact]
    public void M14_MenuHintsStepToTheCareerRaceAndTheFunnelLogsTheSteps()
    {
        AfterTutorialRace();
        // The collection initializer evaluates the Hint calls top to bottom, so each entry is the
        // hint shown after that step and every step before it.
        var hints = new List<string>
        {
            Hint("click Canvas/Dialog/Panel/ContinueButton", "wait 1"),
            Hint("click Canvas/Hints/Background/ShopButton", "wait 1"),
            Hint("click Canvas/Hints/CloseButton", "wait 0.5"),
            Hint("click Canvas/Hints/Background/Purchase/Hard", "wait 1"),
            Hint("click Canvas/Hints/Background/Purchase/Soft", "wait 1"),
            Hint("click Canvas/Hints/Background/BackButton", "wait 1"),
            Hint("click Canvas/Hints/Background/MapButton", "wait 1.5"),
            Hint("click Canvas/Hints/Background/CareerIcon", "wait 1"),
            Hint("click Canvas/Hints/Background/RaceButton", "wait 0.5"),
        };
        // Nine steps give nine readings. The repeated fourth text is the Hard tap leaving the buy
        // hint in place, and the final null shows that no hint text remains after the RaceButton
        // step.
        Assert.Equal(new[] { "Open the shop to get your own yacht.", "Here are the yachts. This one is for you.",
            "Buy it with the coins you won.", "Buy it with the coins you won.", "Go back to the main screen.", "Open the map to start your career.",
            "Tap your rival to race in the career.", "Check the reward and start the race.", null }, hints);
        // The race is started only after all hints are read; the three log checks then cover the
        // funnel steps logged over the whole run.
        Kit.Run("click Canvas/Dialog/Panel/RaceButton", "wait 0.5");
        Assert.True(Kit.Printed("[Firebase] TUT_4_OPEN_MENU_AFTER_RACE"));
        Assert.True(Kit.Printed("[Firebase] TUT_5_BUY_YACHT"));
        Assert.True(Kit.Printed("[Firebase] TUT_6_START_RACE_CAREER"));
    }

    /// <summary>
    /// A step closed by its pop-up's OK takes its chained next step off the close button, so a later tap shows nothing.
    /// </summary>
    [Fact]
    public void HintClosedByOkChainsNothingToTheCloseButton()
    {
        AfterTutorialRace();
        Assert.Equal("Here are the yachts. This one is for you.", Hint("click Canvas/Dialog/Panel/ContinueButton", "wait 1",
            "click Canvas/Hints/Background/ShopButton", "wait 1"));
        // OK closes the shop step's pop-up, so the CloseButton tap that advanced to the buy hint
        // in M14 now leaves no text.
        Assert.Null(Hint("click Canvas/Hints/PopUp/OkButton", "click Canvas/Hints/CloseButton", "wait 0.5"));
    }

    /// <summary>
    /// After the first career win the zone, single race, collect and upgrade hints follow; the upgrade ends the
    /// tutorial, and the next start (HintController removed at Init) boots and navigates without an error.
    /// </summary>
    [Fact]
    public void TutorialHintsAfterTheCareerWinEndWithTheUpgradeAndTheNextStartBootsCleanly()
    {
        AfterTutorialRace();
        // Replays the whole M14 path up to starting the career race, then waits past the race
        // start.
        Kit.Run("click Canvas/Dialog/Panel/ContinueButton", "wait 1", "click Canvas/Hints/Background/ShopButton", "wait 1",
            "click Canvas/Hints/CloseButton", "wait 0.5", "click Canvas/Hints/Background/Purchase/Soft", "wait 1",
            "click Canvas/Hints/Background/BackButton", "wait 1", "click Canvas/Hints/Background/MapButton", "wait 1.5",
            "click Canvas/Hints/Background/CareerIcon", "wait 1", "click Canvas/Hints/Background/RaceButton", "wait 0.5",
            "click Canvas/Dialog/Panel/RaceButton", "wait 3.1");
        // The win is written straight into the live profile instead of being raced: the
        // result-dialog flag, the completed career race, zone 0 started at Host.Now and the
        // reward's reputation. The profile is saved before the Menu reload.
        ProfileModel profile = ProfileController.Instance;
        profile.IsShowResultCareerDialog = 1;
        profile.CompleteRaceCareer();
        profile.InitNewZone(0, Host.Now);
        profile.AddReputationValue(DataOfGame.Instance.Reward.ValueReputation);
        profile.Save();
        Kit.Run("load Menu", "wait 1.2");
        // One reading can span several screens. The third entry runs a whole zone upgrade, where
        // the wait of 60 comes before CompleteButton is tapped, and the fifth returns from a
        // single race by reloading Menu.
        var hints = new List<string>
        {
            Hint("click Canvas/Dialog/Panel/ContinueButton", "wait 1"),
            Hint("click Canvas/Hints/CloseButton", "wait 0.5"),
            Hint("click Canvas/Hints/Background/Level", "wait 1", "click Canvas/Map/Panel/UpgradeZone/Panel/UpgradeButton", "wait 60",
                "click Canvas/Map/Panel/Content/Zones/Zone0/Upgrading/CompleteButton", "wait 1"),
            Hint("click Canvas/Hints/Background/SingleRace", "wait 1"),
            Hint("click Canvas/Hints/Background/RaceButton", "wait 3.1", "load Menu", "wait 1.2"),
            Hint("click Canvas/Hints/Background/Resource/Income", "wait 1", "click Canvas/Map/BackButton", "wait 1"),
            Hint("click Canvas/Hints/Background/UpgradeButton", "wait 1.5"),
            Hint("click Canvas/Hints/CloseButton", "wait 0.5"),
            Hint("click Canvas/Hints/Background/Buttons/Soft", "wait 1"),
        };
        // Nine readings for nine steps; the null after the Soft upgrade purchase means no hint
        // follows it.
        Assert.Equal(new[] { "You won a marina! It earns coins over time.", "Upgrade it with reputation to earn more.",
            "Race here again to earn reputation.", "Start a single race.", "Tap the coins to collect them.",
            "Open the upgrade screen.", "Choose a spec to upgrade.", "Buy the upgrade to make your yacht faster.", null }, hints);
        Assert.True(Kit.Printed("[Firebase] TUT_7_START_SINGLE_CAREER"));
        Assert.True(Kit.Printed("[Firebase] TUT_8_UPGRADE_PURCHACE"));
        Assert.True(Kit.Printed("[Firebase] TUT_9_TUT_COMPLETED"));

        // Booting with true starts Menu again on the same profile, so this start sees the finished
        // tutorial.
        Kit.Boot("Menu", true);
        Kit.Run("wait 1.2", "click Canvas/BottomPanel/Main/ShopButton", "wait 1");
        Assert.Contains("Canvas/Screens/Shop/Content/Title = Shop", Kit.Screen());
        // The check expects Kit.Lines to hold only output since this boot; the funnel lines
        // printed earlier would otherwise match TUT_.
        Assert.DoesNotContain(Kit.Lines, line => line.StartsWith("Error") || line.Contains("TUT_"));
    }

    [Fact]
    public void M15_StoreShowsPricesAndAnUnpaidPurchaseCreditsNothing()
    {
        Kit.Boot();
        // A fresh boot opens the store on its Hard tab, and the price is read from the screen
        // before any tap.
        Kit.Run("wait 1.2", STORE, "click Canvas/Store/Panel/Tabs/Hard");
        Assert.Contains("Canvas/Store/Panel/Panels/Hard/Pack2/BuyButton/Price = $9.99", Kit.Screen());
        Kit.Run("click Canvas/Store/Panel/Panels/Hard/Pack2/BuyButton", "wait 1.2");
        // Without FakeStore.PayNext the tap ends unpaid, which is logged with the product id and
        // price.
        Assert.True(Kit.Printed("[IAP] unpaid com.syverix.yachtracing.currencyhard2 $9.99"));
        // 6 is a new profile's hard balance, so the unpaid purchase left it untouched; the 1.2 s
        // wait lets the top counter settle first.
        Assert.Contains("Canvas/Top/Hard/Value = 6", Kit.Screen());
    }

    /// <summary>
    /// Unpaid taps, also before a scene change, leave no extra handler: one paid purchase credits its pack once
    /// and is logged once; the store of the reloaded Menu shows its prices again.
    /// </summary>
    [Fact]
    public void PaidPurchaseAfterUnpaidTapsAndASceneChangeCreditsOnce()
    {
        Kit.Boot();
        // Analytics is switched on first because the IN-APPS line is checked at the end. The two
        // unpaid taps and the Menu reload come before the store is opened again.
        Kit.Run("pref IsInitAnalytics True", "wait 1.2", STORE, SOFT_PACK, SOFT_PACK, "load Menu", "wait 1.2", STORE);
        Assert.Contains("Canvas/Store/Panel/Panels/Soft/Pack0/BuyButton/Price = $0.99", Kit.Screen());
        // PayNext makes the next purchase succeed; it is set only after the unpaid taps so that
        // they stay unpaid.
        FakeStore.PayNext = true;
        Kit.Run(SOFT_PACK, "wait 1.2");
        // The total is exact, so a pack credited twice would overshoot it, and Assert.Single fails
        // just the same on a second log line.
        Assert.Equal(100000, ProfileController.Instance.SoftCurrency);
        Assert.Single(Kit.Lines, line => line == "[Firebase] IN-APPS");
    }

    [Fact]
    public void M16_AwayAndQuitScheduleLocalizedNotifications()
    {
        Kit.Boot();
        Kit.Run("wait 1.2");
        // Fuel is spent before going away; the first scheduled notice is the fuel-full one.
        EnergyController.Instance.DecreaseEnergy();
        Kit.Run("away 60");
        var scheduled = UTNotifications.Manager.Scheduled;
        // Ids are checked in order: 1 for the fuel notice and 2 for the return reminder.
        Assert.Equal(new[] { 1, 2 }, scheduled.ConvertAll(n => n.Id));
        Assert.Equal("Fuel is full / Your yacht is ready to race!", scheduled[0].Title + " / " + scheduled[0].Text);
        Assert.Equal("The sea is waiting / Come back and beat your rivals!", scheduled[1].Title + " / " + scheduled[1].Text);
        // Quit logs cancelling both, and the list captured before quit still counts two, so
        // quitting adds no notification to it.
        Kit.Run("quit");
        Assert.True(Kit.Printed("[Push] cancel all (2)"));
        Assert.Equal(2, scheduled.Count);
    }

    [Fact]
    public void M17_MenuMusicPlaysAndTheTogglesMuteAndShowIt()
    {
        Kit.Boot();
        // Sound is turned off before the shop tap, so that tap's click is logged as muted; music
        // is turned off last.
        Kit.Run("wait 1.2", "set Canvas/Top/Sound False", "click Canvas/BottomPanel/Main/ShopButton", "set Canvas/Top/Music False");
        Assert.True(Kit.Printed("[Sound] music Menu"));
        Assert.True(Kit.Printed("[Sound] sound click (muted)"));
        Assert.True(SoundManager.GetMusicMuted());
        // Restarting on the same profile checks that both mute choices last: the menu music starts
        // muted and neither toggle lists its Check.
        Kit.Boot("Menu", true);
        Kit.Run("wait 0.1");
        Assert.True(Kit.Printed("[Sound] music Menu (muted)"));
        Assert.DoesNotContain("Canvas/Top/Sound/Check", Kit.Screen());
        Assert.DoesNotContain("Canvas/Top/Music/Check", Kit.Screen());
    }

    [Fact]
    public void M18_DebugPrefsTurnTheServiceObjectsOnAndOff()
    {
        Kit.Boot();
        // On a fresh boot the rewarded-video object starts inactive.
        Assert.False(Host.Find("Controllers/RewardedVideo").activeSelf);
        // IsInitAnalytics is given "yes" rather than True, and the Analytics object stays
        // inactive, so "yes" does not count as on.
        Kit.Run("pref IsRewardedVideo True", "pref IsInitAnalytics yes", "pref IsInitInApps True", "wait 0.1");
        Assert.True(Host.Find("Controllers/RewardedVideo").activeSelf);
        Assert.True(Host.Find("Controllers/Purchaser").activeSelf);
        Assert.False(Host.Find("Controllers/Analytics").activeSelf);
        // Setting the pref back to False deactivates its object again after a short wait.
        Kit.Run("pref IsRewardedVideo False", "wait 0.1");
        Assert.False(Host.Find("Controllers/RewardedVideo").activeSelf);
    }
}
