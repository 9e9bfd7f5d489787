/*
 * Checks the menu's shop and upgrade screens, and the level-up they can trigger, by arranging a
 * profile, tapping through Kit.Run and reading screen lines, object states and the live profile.
 * Owner builds a returning, post-tutorial profile and hands back ProfileController.Instance, so
 * tests assert on the same object the game changes. Top-bar money is read after a wait of about
 * 1.2 s, so that the counters reach their final value. One test checks that a change made
 * mid-count still ends on the right number.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class ShopUpgradeTests
{
    private const string SHOP = "click Canvas/BottomPanel/Main/ShopButton";
    private const string UPGRADE = "click Canvas/BottomPanel/Main/UpgradeButton";
    /// <summary>
    /// Yacht cards and spec buttons are spawned clones; tests append [n] to pick the nth one, while
    /// SPEC without an index names the first spec button.
    /// </summary>
    private const string YACHT = "click Canvas/BottomPanel/Shop/Content/YachtButton(Clone)";
    private const string SPEC = "Canvas/BottomPanel/Upgrade/Specs/SpecButton(Clone)";
    private const string BUY_SOFT = "click Canvas/RightPanel/Panel/Upgrade/Buttons/Soft";

    /// <summary>
    /// A player past the tutorial who owns the first yacht, back in the menu with this money (hard on top of the
    /// new profile's 6) and experience.
    /// </summary>
    private static ProfileModel Owner(int soft, int hard = 0, int experience = 0, bool yacht = true)
    {
        Kit.Returning(profile =>
        {
            if (yacht)
            {
                // Price 0 makes yacht 0 owned without touching the soft amount added next.
                profile.YachtPurchaseById(0, 0, CurrencyType.Soft);
            }
            profile.AddCurrency(soft, CurrencyType.Soft, false);
            // Hard is added to a new profile's 6, so Owner(10000, 94) starts with 100 hard.
            profile.AddCurrency(hard, CurrencyType.Hard, false);
            profile.AddExperience(experience);
            profile.TutorialCompleted = true;
        });
        // This is the same instance the game changes, so later asserts see purchases made through
        // the UI.
        return ProfileController.Instance;
    }

    private static string Pip(int spec, int pip)
    {
        // Returns the sprite name of one pip, "Filled" or "Empty" in these tests; Pip(0, 4) reads
        // SPEC[0]/Pips/Pip4.
        return Host.Find(SPEC + "[" + spec + "]/Pips/Pip" + pip).GetComponent<Image>().sprite.name;
    }

    [Fact]
    public void M4_BottomAndBackButtonsOpenShopUpgradeAndMainInTurn()
    {
        Owner(0);
        // Shop is tapped twice to check that a repeat tap on the open screen still leaves the Shop
        // title; the exception check at the end covers it.
        Kit.Run(SHOP, SHOP, "wait 1");
        Assert.Contains("Canvas/Screens/Shop/Content/Title = Shop", Kit.Screen());
        Assert.Contains("Canvas/BackButton/Text = Back", Kit.Screen());
        Kit.Run("click Canvas/BackButton", "wait 1");
        Assert.Contains("Canvas/Screens/Main/Content/Title = Harbor", Kit.Screen());
        // On the main screen the Back button is hidden.
        Assert.False(Host.Find("Canvas/BackButton").activeSelf);
        Kit.Run(UPGRADE, "wait 1");
        Assert.Contains("Canvas/Screens/Upgrade/Content/Title = Upgrade", Kit.Screen());
        Kit.Run("click Canvas/BackButton", "wait 1");
        Assert.Contains("Canvas/BottomPanel/Main/ShopButton/Text = Shop", Kit.Screen());
        Assert.DoesNotContain(Kit.Lines, line => line.Contains("Exception"));
    }

    [Fact]
    public void M5_ShopBuysBySoftAndHardAndChoosesAYacht()
    {
        // Starting with 100 hard and 10000 soft, yacht 1 costs 4,000 soft and leaves 6,000. The
        // hard buy of yacht 2 leaves 50, so its hard price is 50.
        ProfileModel profile = Owner(10000, 94);
        Kit.Run(SHOP, "wait 1", YACHT + "[1]");
        Assert.Contains("Canvas/RightPanel/Panel/Shop/Purchase/Soft/Price = 4,000", Kit.Screen());
        Kit.Run("click Canvas/RightPanel/Panel/Shop/Purchase/Soft", YACHT + "[2]", "click Canvas/RightPanel/Panel/Shop/Purchase/Hard", "wait 1.2");
        Assert.Contains("Canvas/Top/Soft/Value = 6,000", Kit.Screen());
        Assert.Contains("Canvas/Top/Hard/Value = 50", Kit.Screen());
        Assert.Contains("Canvas/RightPanel/Panel/Shop/Choose/Button/Text = Active", Kit.Screen());
        // A purchase makes the new yacht active right away; Choose later switches back to yacht 1.
        Assert.Equal(2, profile.CurrentYachtId);
        Kit.Run(YACHT + "[1]");
        Assert.Contains("Canvas/RightPanel/Panel/Shop/Choose/Button/Text = Choose", Kit.Screen());
        Kit.Run("click Canvas/RightPanel/Panel/Shop/Choose/Button");
        Assert.Contains("Canvas/RightPanel/Panel/Shop/Choose/Button/Text = Active", Kit.Screen());
        Assert.Equal(1, profile.CurrentYachtId);
        // Yacht 3 needs stage 2, so both the screen and the side panel show it locked.
        Kit.Run(YACHT + "[3]", "wait 0.5");
        Assert.Contains("Canvas/Screens/Shop/Content/Locked = Open stage 2", Kit.Screen());
        Assert.Contains("Canvas/RightPanel/Panel/Shop/Locked/Text = Locked", Kit.Screen());
    }

    [Fact]
    public void M5_TooLittleMoneyWarnsBuysNothingAndTheYachtStaysForSale()
    {
        ProfileModel profile = Owner(3000);
        // 3000 is below the 4,000 price, so the Soft tap raises the warning with a Store button.
        Kit.Run(SHOP, "wait 1", YACHT + "[1]", "click Canvas/RightPanel/Panel/Shop/Purchase/Soft");
        Assert.Contains("Canvas/Warning/Panel/Title = Not enough money", Kit.Screen());
        Assert.True(Host.Find("Canvas/Warning/Panel/Buttons/Store").activeSelf);
        // Selecting another yacht and then yacht 1 again redraws the panel, which must still offer
        // yacht 1 for sale.
        Kit.Run("click Canvas/Warning/Panel/CloseButton", YACHT + "[2]", YACHT + "[1]", "wait 1.2");
        Assert.Contains("Canvas/RightPanel/Panel/Shop/Purchase/Soft/Price = 4,000", Kit.Screen());
        Assert.Contains("Canvas/Top/Soft/Value = 3,000", Kit.Screen());
        Assert.False(profile.IsOpenedYachtById(1));
        Assert.Equal(0, profile.CurrentYachtId);
    }

    [Fact]
    public void M5_TheCounterEndsOnAChangeMadeWhileItCounts()
    {
        Kit.Boot();
        // A new profile's counter still reads 1 just after boot while it counts. Taking 5 of the 6
        // hard mid-count must leave it at 1, not at the amount it was heading for.
        Assert.Contains("Canvas/Top/Hard/Value = 1", Kit.Screen());
        ProfileController.Instance.RemoveCurrency(5, CurrencyType.Hard);
        Kit.Run("wait 1.2");
        Assert.Contains("Canvas/Top/Hard/Value = 1", Kit.Screen());
    }

    [Fact]
    public void M6_UpgradeRaisesTheSpecAndPipsTakesThePriceAndGivesExperience()
    {
        // No yacht is owned, so yacht 0 is bought in the shop first. 4000 − 3000 for the yacht −
        // 400 for the Acceleration level leaves the 600 checked later.
        ProfileModel profile = Owner(4000, 1, 0, false);
        Kit.Run(SHOP, "wait 1", YACHT + "[0]", "click Canvas/RightPanel/Panel/Shop/Purchase/Soft", "click Canvas/BackButton", "wait 1",
            UPGRADE, "wait 1");
        Assert.Contains("Canvas/RightPanel/Panel/Upgrade/Buttons/Soft/Price = 400", Kit.Screen());
        Assert.Contains(SPEC + "/Text = Acceleration", Kit.Screen());
        // One soft level goes on spec 0, then one hard level on spec 1 spends all 7 hard (6 + 1).
        Kit.Run(BUY_SOFT, "click " + SPEC + "[1]", "click Canvas/RightPanel/Panel/Upgrade/Buttons/Hard", "wait 1.2");
        Assert.Contains("Canvas/RightPanel/Panel/Specs/MaxSpeed/Current/Value = 61.2", Kit.Screen());
        Assert.Contains("Canvas/RightPanel/Panel/Specs/Acceleration/Current/Value = 2.04", Kit.Screen());
        Assert.Contains("Canvas/Top/Soft/Value = 600", Kit.Screen());
        Assert.Contains("Canvas/Top/Hard/Value = 0", Kit.Screen());
        Assert.Equal("Filled", Pip(0, 0));
        Assert.Equal("Empty", Pip(0, 1));
        // The two upgrades together give 40 experience.
        Assert.Equal(40, profile.Experience);
    }

    [Fact]
    public void M6_BuyIsHiddenAtTheLimitAndTooLittleMoneyUpgradesNothing()
    {
        ProfileModel profile = Owner(4100);
        // Five soft levels on spec 0 reach its limit of 5: the buy buttons hide, the fifth pip
        // fills, and 4100 − 4000 spent leaves 100.
        Kit.Run(UPGRADE, "wait 1", BUY_SOFT, BUY_SOFT, BUY_SOFT, BUY_SOFT, BUY_SOFT);
        Assert.False(Host.Find("Canvas/RightPanel/Panel/Upgrade/Buttons").activeSelf);
        Assert.Equal("Filled", Pip(0, 4));
        Assert.Equal(5, profile.YachtsList[0].specificationList[0]);
        Assert.Equal(100, profile.SoftCurrency);

        // Spec 2 costs more than the 100 coins left, so the warning shows and neither the level
        // nor the coins change.
        Kit.Run("click " + SPEC + "[2]", BUY_SOFT);
        Assert.Contains("Canvas/Warning/Panel/Title = Not enough money", Kit.Screen());
        Assert.Equal(0, profile.YachtsList[0].specificationList[2]);
        Assert.Equal(100, profile.SoftCurrency);
    }

    [Fact]
    public void M11_ExperienceFromAnUpgradeReachesLevel2WithRewardAndFullEnergy()
    {
        // 460 experience is below the level-2 threshold of 500 shown in the next test, and 400
        // soft pays exactly for the first upgrade, whose experience crosses it.
        ProfileModel profile = Owner(400, 0, 460);
        // Spending fuel first makes the full 10/10 after the level-up show a refill.
        EnergyController.Instance.DecreaseEnergy();
        Kit.Run(UPGRADE, "wait 1", BUY_SOFT, "wait 1.2");
        Assert.Contains("Canvas/LevelUp/Level = LEVEL 2", Kit.Screen());
        Assert.Contains("Canvas/LevelUp/Reward = 5", Kit.Screen());
        Assert.Contains("Canvas/Top/Level/Text = LEVEL 2", Kit.Screen());
        Assert.Contains("Canvas/Top/Energy/Value = 10/10", Kit.Screen());
        Kit.Run("click Canvas/LevelUp/CloseButton", "wait 1.2");
        // The reward is credited after the pop-up is closed: 6 + 5 = 11 hard.
        Assert.Contains("Canvas/Top/Hard/Value = 11", Kit.Screen());
        Assert.False(Host.Find("Canvas/LevelUp").activeSelf);
        Assert.Equal(2, profile.CurrentLevel);
    }

    [Fact]
    public void M11_LevelRisesExactlyAtTheThresholdsAlsoFromRaceExperienceAtStart()
    {
        // 499 is one short of 500, so a single point through ExperienceController levels up at
        // once, with no wait.
        ProfileModel profile = Owner(0, 0, 499);
        Assert.Contains("Canvas/Top/Level/Text = LEVEL 1", Kit.Screen());
        Assert.False(Host.Find("Canvas/LevelUp").activeSelf);
        ExperienceController.Instance.AddExperience(1);
        Assert.Contains("Canvas/LevelUp/Level = LEVEL 2", Kit.Screen());

        // a won race stores its experience in the profile; the next menu start levels up
        profile.AddExperience(5000);
        // The restart keeps the stored profile, and the menu start jumps straight to level 3 and
        // pays its reward of 10.
        Kit.Boot("Menu", true);
        Kit.Run("wait 1.2");
        Assert.Contains("Canvas/LevelUp/Level = LEVEL 3", Kit.Screen());
        Assert.Contains("Canvas/LevelUp/Reward = 10", Kit.Screen());
        // The total is 6 from the new profile, 5 for level 2 and 10 for level 3.
        Assert.Equal(6 + 5 + 10, ProfileController.Instance.HardCurrency);
    }
}
