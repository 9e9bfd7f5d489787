using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ServicesTests
{
    [Fact]
    public void Scratch()
    {
        Kit.Boot();
        ProfileModel profile = ProfileController.Instance;
        profile.SetStoryIndex(1);
        profile.AddCurrency(5000, CurrencyType.Soft, false);
        profile.Save();
        Kit.Boot("Menu", true);
        Kit.Run("wait 1.2", "click Canvas/Dialog/Panel/ContinueButton", "wait 1", "click Canvas/Hints/Background/ShopButton", "wait 1",
            "click Canvas/Hints/CloseButton", "wait 1", "click Canvas/Hints/Background/Purchase/Soft", "wait 1",
            "click Canvas/Hints/Background/BackButton", "wait 1", "click Canvas/Hints/Background/MapButton", "wait 1.5",
            "click Canvas/Hints/Background/CareerIcon", "wait 1", "click Canvas/Hints/Background/RaceButton", "wait 1",
            "click Canvas/Dialog/Panel/RaceButton", "wait 1");
        var log = new List<string>(Kit.Lines);
        profile = ProfileController.Instance;
        profile.IsShowResultCareerDialog = 1;
        profile.CompleteRaceCareer();
        profile.Save();
        Kit.Boot("Menu", true);
        string[] steps = File.ReadAllLines("/tmp/v3/steps.txt");
        foreach (string step in steps)
        {
            Kit.Run(step);
            if (step == "screen") continue;
        }
        log.Add("=====");
        log.AddRange(Kit.Lines);
        File.WriteAllLines("/tmp/v3/out.txt", log);
    }
}
