/*
 * Checks the menu on a first and a second start, loading and saving the profile outside the menu,
 * and the Russian texts chosen through the GAME_LANGUAGE environment variable.
 */
using System;
using Xunit;

[Collection("Engine")]
public class MenuTests
{
    [Fact]
    public void M1_BootShowsTheMainScreen()
    {
        Kit.Boot();
        Kit.Run("wait 1.2");
        string screen = Kit.Screen();
        Assert.Contains("Canvas/Top/Soft/Value = 0", screen);
        Assert.Contains("Canvas/Top/Hard/Value = 6", screen);
        Assert.Contains("Canvas/Top/Energy/Value = 10/10", screen);
        Assert.Contains("Canvas/Top/Level/Text = LEVEL 1", screen);
        Assert.True(Kit.Printed("[Facebook] initialized"));
        Assert.DoesNotContain(Kit.Lines, line => line.Contains("Exception:"));
    }

    [Fact]
    public void M2_SecondStartShowsTheSavedProfile()
    {
        Kit.Boot();
        // quit ends the first start after a race and a refill; the second start on the same save
        // shows 1 hard left and full energy.
        Kit.Run("wait 1.2", "click Canvas/Dialog/Panel/RaceButton", "click Canvas/Top/Energy",
            "click Canvas/EnergyRefill/BuyButton", "quit");
        Kit.Boot("Menu", true);
        Kit.Run("wait 1.2");
        Assert.Contains("Canvas/Top/Hard/Value = 1", Kit.Screen());
        Assert.Contains("Canvas/Top/Energy/Value = 10/10", Kit.Screen());
    }

    /// <summary>
    /// A scene with no currency view loads the save as it is; a save that cannot be written fails once, to the caller.
    /// </summary>
    [Fact]
    public void SaveLoadsWithNoCurrencyViewAndAnUnwritableSaveThrows()
    {
        Kit.Returning(profile => profile.AddCurrency(500, CurrencyType.Soft, false));
        Kit.Boot("Balance", true);
        ProfileController.Instance.Load();
        Assert.Equal(500, ProfileController.Instance.SoftCurrency);
        // A delegate is passed as the data to save, and the test expects the call to throw.
        Assert.ThrowsAny<Exception>(() => DataControl.SaveToFile(new Action(M1_BootShowsTheMainScreen), "broken.dat"));
    }

    [Fact]
    public void M3_RussianTexts()
    {
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", "ru");
        try
        {
            Kit.Boot();
            Kit.Run("wait 0.1");
        }
        finally
        {
            // Cleared in finally because tests share one process and run one at a time, so a
            // language left set would carry into later boots.
            Environment.SetEnvironmentVariable("GAME_LANGUAGE", null);
        }
        string screen = Kit.Screen();
        Assert.Contains("Canvas/BottomPanel/Main/ShopButton/Text = Магазин", screen);
        Assert.Contains("Canvas/Dialog/Panel/Name = Тренер Билл", screen);
        Assert.DoesNotContain("Localized text not found", screen);
    }
}
