/*
 * Drives races through the menu and the Game scene with Kit commands and single Host frames. It
 * checks race state, the HUD, tutorial hints, rewards and scenery. Player saves a returning
 * profile with a bought yacht, Race and StartTutorial walk the map into a race, and Until steps
 * frames until a condition holds or fails the test. Handlers that tests add to the static
 * GameControl and GridControl events are removed in finally, so they do not run during later
 * tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("Engine")]
public class RaceTests
{
    /// <summary>
    /// down pushes and holds the lever; "up GameUI/Lever" releases it.
    /// </summary>
    private const string LEVER = "down GameUI/Lever";
    private const string CAREER = "click Canvas/Map/Panel/Content/CareerPositions/Career1/CareerIcon";
    private const string CLOSE = "click GameUI/Tutorial/CloseHint";

    /// <summary>
    /// A returning player who bought the first yacht and, unless careerWon is false, is at level 2 and won the first
    /// career race, back in the menu.
    /// </summary>
    private static void Player(bool careerWon = true)
    {
        // Returning runs this on a freshly booted menu, then saves the profile and starts the menu
        // again on that save.
        Kit.Returning(profile =>
        {
            profile.AddCurrency(3000, CurrencyType.Soft, false);
            ScreenController.Instance.LaunchOpenScreenByIndex(2);
            Kit.Run("wait 1");
            ShopController.Instance.YachtPurchaseBySoft();
            ShopController.Instance.SetActiveOfYacht();
            // Without careerWon the profile has the yacht but no career win, zone 0 or level 2;
            // the G6 tests start from that state.
            if (careerWon)
            {
                profile.CompleteRaceCareer();
                profile.InitNewZone(0, Host.Now);
                profile.AddNewLevel(2, 0);
            }
            profile.TutorialCompleted = true;
        });
    }

    /// <summary>
    /// Map, the career rival's preview, the dialog before the race and the loading screen.
    /// </summary>
    private static void Race(params string[] atLoad)
    {
        // M9 finds the Game scene active 3.1 s after the dialog's race button, so atLoad commands
        // run in the Game scene. As G1 shows, that is before the race starts, which lets a held
        // lever count for the start.
        Kit.Run("click Canvas/BottomPanel/Main/MapButton", "wait 0.5", CAREER, "click Canvas/Map/Panel/Preview/Career/RaceButton",
            "click Canvas/Dialog/Panel/RaceButton", "wait 3.1");
        Kit.Run(atLoad);
    }

    /// <summary>
    /// The first career race, the start game's tutorial: its lever, yacht icon and good zone hints closed, the lever pushed.
    /// </summary>
    private static void StartTutorial()
    {
        Kit.Run("click Canvas/BottomPanel/Main/MapButton", "wait 0.5", "click Canvas/Map/Panel/Content/CareerPositions/Career0/CareerIcon",
            "click Canvas/Map/Panel/Preview/Career/RaceButton", "click Canvas/Dialog/Panel/RaceButton", "wait 5.2", CLOSE, CLOSE, CLOSE, LEVER);
    }

    /// <summary>
    /// Keeps the start game's yacht icon on the sector until the race starts: the lever pushed while the icon trails it.
    /// </summary>
    private static void Steer()
    {
        Transform yacht = Host.Find("GameUI/StartingGame/Panel/Yacht").transform;
        Transform sector = Host.Find("GameUI/StartingGame/Panel/ZonaParent").transform;
        Until(() =>
        {
            // C# % keeps the dividend's sign, hence the +360 and second %. Yacht 350, sector 10
            // gives 340 (push); yacht 10, sector 350 gives -340 + 360 = 20 (release).
            float gap = ((yacht.eulerAngles.z - sector.eulerAngles.z) % 360f + 360f) % 360f;
            // Each call runs one command, including Until's final check.
            Kit.Run(gap > 180f ? LEVER : "up GameUI/Lever");
            return Racing();
        });
    }

    private static void Until(Func<bool> done, float seconds = 90f)
    {
        // The limit is seconds × 60 frames, 5400 for the default. done is tested before each
        // frame, so no frame runs once it holds.
        for (int i = 0; i < seconds * 60 && !done(); i++)
        {
            Host.Frame();
        }
        // Tests done once more, so a condition never met fails here; predicates that run commands,
        // as in Steer, run one extra time.
        Assert.True(done());
    }

    private static bool Racing()
    {
        return GameControl.Instance.RaceState == RaceState.Race;
    }

    [Fact]
    public void M9_MapPreviewStartsTheCareerRaceWithTheChosenYachtsAndWarnsWithoutEnergy()
    {
        Player();
        // At energy 0 the single race preview still opens, but its race button brings up the Out
        // of fuel warning.
        ProfileController.Instance.SetEnergy(Host.Now, 0);
        Kit.Run("click Canvas/BottomPanel/Main/MapButton", "wait 0.5", "click Canvas/Map/Panel/Content/Zones/Zone0/SingleRace");
        Assert.Contains("Canvas/Map/Panel/Preview/Single/Progress = 0/5", Kit.Screen());
        Kit.Run("click Canvas/Map/Panel/Preview/Single/RaceButton");
        Assert.Contains("Canvas/Warning/Panel/Title = Out of fuel", Kit.Screen());
        Kit.Run("click Canvas/Map/Panel/Preview/Single/CloseButton");

        // Energy is back at 10 before the career race, so the profile should hold 9 once it has
        // started.
        ProfileController.Instance.SetEnergy(Host.Now, 10);
        Kit.Run("click Canvas/Warning/Panel/CloseButton", CAREER, "click Canvas/Map/Panel/Preview/Career/RaceButton");
        Assert.Contains("Canvas/Dialog/Panel/Name = Lucy", Kit.Screen());
        Kit.Run("click Canvas/Dialog/Panel/RaceButton", "wait 1");
        Assert.Contains("DontDestroy/SceneLoader/Loader/Text = Loading...", Kit.Screen());
        Kit.Run("wait 2.1");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Same(DataOfGame.Instance.PlayerYacht, GameControl.Instance.PlayerYacht);
        Assert.Equal(RaceType.Career, DataOfGame.Instance.RaceType);
        Assert.Equal(9, ProfileController.Instance.EnergyCount);
        Assert.DoesNotContain("Loading", Kit.Screen());
    }

    /// <summary>
    /// Each career preview enlarges only the current rival, and the second rival's alternate badge shows only while the
    /// third is current.
    /// </summary>
    [Fact]
    public void CareerPreviewMarksOnlyTheCurrentRival()
    {
        Player();
        // The preview is opened with the current rival at its default, then 2, then 0, and checked
        // only the third time. Marks left from an earlier opening would show as extra scaling or a
        // wrong badge.
        Kit.Run("click Canvas/BottomPanel/Main/MapButton", "wait 0.5", CAREER, "click Canvas/Map/Panel/Preview/Career/CloseButton");
        ProfileController.Instance.CareerNumberOfEnemy = 2;
        Kit.Run(CAREER, "click Canvas/Map/Panel/Preview/Career/CloseButton");
        ProfileController.Instance.CareerNumberOfEnemy = 0;
        Kit.Run(CAREER);
        string faces = "Canvas/Map/Panel/Preview/Career/Faces/";
        Assert.Equal(Vector3.one, Host.Find(faces + "Enemy1").transform.localScale);
        Assert.Equal(new Vector3(1.2f, 1.2f, 1f), Host.Find(faces + "Enemy0").transform.localScale);
        Assert.True(Host.Find(faces + "Enemy1/Rank/Rank0").activeSelf);
        Assert.False(Host.Find(faces + "Enemy1/Rank/Rank1").activeSelf);
    }

    [Fact]
    public void G1_HeldLeverGivesAnAwesomeStart()
    {
        Player();
        Race(LEVER);
        // The lever held since loading rates the start Awesome while the countdown still runs; 2.1
        // s later the race is on.
        Until(() => GameControl.Instance.GameStatistic.StartResult == TypeOfPushNotification.Awesome);
        Assert.Contains("GameUI/WaveResults/Start/Text = AWESOME", Kit.Screen());
        Assert.Equal(RaceState.BeforeStart, GameControl.Instance.RaceState);
        Kit.Run("wait 2.1");
        Assert.True(Racing());
        Assert.True(GameControl.Instance.EnemyYacht.coeffForIncreasingAcceleration > 0);
    }

    [Fact]
    public void G1_GameSceneWithoutGameDataCountsDownTheStart()
    {
        Kit.Boot("Game");
        Kit.Run("wait 2.5");
        Assert.Equal(RaceState.BeforeStart, GameControl.Instance.RaceState);
        Assert.False(Kit.Printed("Update)"));
    }

    [Fact]
    public void G2_LeverTimingRatesEachWavePart()
    {
        Player();
        Race();
        Until(Racing);
        // No lever during loading gives a Late start.
        Assert.Equal(TypeOfPushNotification.Late, GameControl.Instance.GameStatistic.StartResult);
        var results = new List<string>();
        GameControl.GameControlWaveResultDelegate passed = (player, enemy) => results.Add(player[0] + "/" + player[1]);
        GridControl.GridControlDelegate release = tutorial => Kit.Run("up GameUI/Lever");
        GridControl.GridControlDelegate push = tutorial => Kit.Run(LEVER);
        GameControl.WavePassed += passed;
        try
        {
            // First wave with the lever held throughout: Late/Early.
            Kit.Run(LEVER);
            Until(() => results.Count == 1);
            // Added only after the first result, so only the second wave gets release at the
            // penultimate red zone and push on entering green: Awesome/Awesome.
            GridControl.PenultimateRedZoneEvent += release;
            GridControl.EnterGreenZoneEvent += push;
            Until(() => results.Count == 2);
        }
        finally
        {
            GameControl.WavePassed -= passed;
            GridControl.PenultimateRedZoneEvent -= release;
            GridControl.EnterGreenZoneEvent -= push;
        }
        Assert.Equal(new[] { "Late/Early", "Awesome/Awesome" }, results);
        Assert.Contains("GameUI/WaveResults/Before/Text = AWESOME", Kit.Screen());
        Assert.True(GameControl.Instance.PlayerYacht.coeffForIncreasingAcceleration > 0);
    }

    [Fact]
    public void G3_PumpJetBoostsOnceForTwoAndAHalfSeconds()
    {
        Player();
        Race(LEVER);
        Until(Racing);
        ParticleSystem jet = Host.Find("Player/PumpJet").GetComponent<ParticleSystem>();
        Kit.Run("click GameUI/PumpJet/Panel/Button", "wait 2.4");
        // Still playing at 2.4 s and stopped by 2.6 s, so the boost lasts about 2.5 s; the second
        // click is refused meanwhile.
        Assert.True(jet.isPlaying);
        Kit.Run("click GameUI/PumpJet/Panel/Button", "wait 0.2");
        Assert.False(jet.isPlaying);
        Assert.True(Kit.Printed("click: GameUI/PumpJet/Panel/Button is not active or not interactable"));
        Kit.Run("wait 0.2");
        // The panel is hidden by 2.8 s, so the jet is used only once.
        Assert.False(Host.Find("GameUI/PumpJet/Panel").activeSelf);
    }

    [Fact]
    public void G4_RivalRacesByItsDifficultyAndOvertakesAreReported()
    {
        Player();
        Race(LEVER);
        var rival = new List<TypeOfPushNotification>();
        int overtakes = 0;
        GameControl.GameControlWaveResultDelegate passed = (player, enemy) => rival.AddRange(enemy);
        GameControl.GameControlDelegate places = () => overtakes++;
        GameControl.WavePassed += passed;
        GameControl.PlacesChanged += places;
        try
        {
            Until(() => rival.Count == 8);
        }
        finally
        {
            GameControl.WavePassed -= passed;
            GameControl.PlacesChanged -= places;
        }
        Assert.Equal(8, rival.Count);
        // Every rival result is at most Early in the enum's order.
        Assert.All(rival, result => Assert.True(result <= TypeOfPushNotification.Early));
        Assert.True(overtakes > 0);
        Assert.NotEqual(5f, Host.Find("Rival").transform.position.x);
    }

    [Fact]
    public void G5_FinishShowsResultsSavesRewardsAndReturnsToTheMenu()
    {
        Player();
        int soft = ProfileController.Instance.SoftCurrency;
        Race(LEVER);
        Until(() => Host.Find("GameUI/Statistic/Panel").activeSelf);
        bool win = GameControl.Instance.IsWin;
        Assert.Contains("GameUI/Statistic/Panel/TitleBackground/Title = " + (win ? "Victory" : "Defeat"), Kit.Screen());
        // Soft before the race plus the reward, only on a win. N0 uses the current culture's group
        // separator, so 500 plus 1200 reads 1,700 under an English culture.
        int reward = win ? DataOfGame.Instance.Reward.ValueSoftCurrency : 0;
        Kit.Run("click GameUI/Statistic/Panel/MenuButton");
        Assert.True(Kit.Printed("[AdMob] interstitial shown"));
        Kit.Run("wait 3.5");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        string screen = Kit.Screen();
        Assert.Contains("Canvas/Top/Soft/Value = " + (soft + reward).ToString("N0"), screen);
        // One energy spent from 10.
        Assert.Contains("Canvas/Top/Energy/Value = 9/10", screen);
        Assert.Contains("Canvas/Dialog/Panel/Text = ", screen);
    }

    [Fact]
    public void G5_FinishWithoutGameDataRaisesTheFinishAndSavesTheProfile()
    {
        Kit.Boot("Game");
        var tutorial = new List<bool>();
        GameControl.FinishRaceEvent += (win, isTutorial) => tutorial.Add(isTutorial);
        // FinishRace is called with no race played; the event reports no tutorial, and the profile
        // file appears in the test save folder.
        GameControl.Instance.FinishRace();
        Assert.Equal(new[] { false }, tutorial);
        Assert.True(File.Exists(Path.Combine(Kit.DataPath, StaticManager.FILE_NAME_OF_PLAYER_DATA)));
    }

    [Fact]
    public void G6_NewProfilesTutorialRacePausesOnHintsAndGoesOnWithTheLever()
    {
        Kit.Boot();
        Kit.Run("click Canvas/Dialog/Panel/RaceButton", "wait 6");
        Assert.Contains("GameUI/Tutorial/Lever/TextPanel/Text = This lever controls the engine", Kit.Screen());
        var hints = new List<string>();
        Until(() =>
        {
            // The tutorial pauses time at each hint; only then is the hint read.
            if (Time.timeScale == 0f)
            {
                string hint = Host.Screen().Find(line => line.Contains("TextPanel/Text = "));
                hints.Add(hint.Substring(hint.IndexOf("= ") + 2));
                bool close = Host.Find("GameUI/Tutorial/CloseHint").activeSelf;
                // A red zone hint needs a release and a hint without a close button needs a push.
                // The close button is clicked only if time is still paused, since the lever
                // command may already have resumed it.
                if (hint.Contains("Red zone"))
                {
                    Kit.Run("up GameUI/Lever");
                }
                else if (!close)
                {
                    Kit.Run(LEVER);
                }
                if (close && Time.timeScale == 0f)
                {
                    Kit.Run("click GameUI/Tutorial/CloseHint");
                }
            }
            return Host.Find("GameUI/Statistic/Panel").activeSelf;
        });
        // Eleven hints: three intro hints, then four red/green pairs.
        Assert.Equal("This lever controls the engine|Push the lever to speed up|The indicator shows the next wave|"
            + "Red zone: release the lever|Green zone: push the lever|Red zone: release the lever|Green zone: push the lever|"
            + "Red zone: release the lever|Green zone: push the lever|Red zone: release the lever|Green zone: push the lever",
            string.Join("|", hints));
        Assert.Equal(RaceType.Tutorial, DataOfGame.Instance.RaceType);
        Kit.Run("click GameUI/Statistic/Panel/MenuButton", "wait 3.5");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void G6_WaveTutorialLeftBeforeItsIndicatorHintLeavesNoHandlersForTheStartTutorial()
    {
        Player(false);
        // Loading the menu leaves the wave tutorial after one hint and one push, before its
        // indicator hint. The start tutorial that follows must still reach the result panel.
        Kit.Run("click Canvas/Dialog/Panel/RaceButton", "wait 6", CLOSE, LEVER, "load Menu", "wait 1.2");
        StartTutorial();
        Steer();
        Kit.Run(LEVER);
        Until(() => Host.Find("GameUI/Statistic/Panel").activeSelf);
    }

    [Fact]
    public void G6_StartTutorialReloadedAfterItsGoodZoneHintGetsNoSectorTextFromTheOldScene()
    {
        Player(false);
        StartTutorial();
        // Reloads Game right after the good zone hint; after one close, the yacht icon text panel
        // shows and no CircleText line appears.
        Kit.Run("load Game", "wait 2.1", CLOSE);
        Assert.Contains("GameUI/Tutorial/StartingGame/YachtIconTextPanel", Kit.Screen());
        Assert.DoesNotContain("CircleText", Kit.Screen());
    }

    [Fact]
    public void G7_HudShowsTimeSpeedAndPathAndPauseStopsTime()
    {
        Player();
        Race(LEVER);
        Until(Racing);
        Kit.Run("wait 5.5");
        Assert.Contains("GameUI/RaceData/Time = 05:", Kit.Screen());
        Assert.Matches("GameUI/RaceData/Speed = [1-9]", Kit.Screen());
        Assert.True(Host.Find("GameUI/Path/Player").GetComponent<RectTransform>().pivot.x > 0f);
        Kit.Run("click GameUI/Pause");
        // Read right after pausing: 2 s later the text must be unchanged, and after unpausing it
        // must differ.
        string time = Host.Find("GameUI/RaceData/Time").GetComponent<UnityEngine.UI.Text>().text;
        Kit.Run("wait 2");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("GameUI/RaceData/Time = " + time, Kit.Screen());
        Kit.Run("click GameUI/Pause", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("GameUI/RaceData/Time = " + time, Kit.Screen());
    }

    [Fact]
    public void G8_SceneryIsLaunchedAndMoves()
    {
        Player();
        Race(LEVER);
        // Cleared here so the final Exception check sees only lines printed from the race start
        // onward.
        Kit.Lines.Clear();
        Until(Racing);
        Kit.Run("wait 0.5");
        Assert.True(Host.Find("WaterObjects/Objects/Start").activeInHierarchy);
        Assert.True(Host.Find("WaterObjects/Objects").transform.position.x < 15f);
        Kit.Run("wait 8");
        Transform spawned = Host.Find("Environment/Objects").transform;
        Assert.True(spawned.childCount > 0);
        Assert.True(spawned.GetChild(0).localPosition.x < 30f);
        Assert.NotNull(Host.Find("FirstPlan/AirBalloon(Clone)"));
        Assert.True(Host.Find("Tiles/Lower").GetComponent<Animator>().speed > 0.2f);
        Assert.False(Kit.Printed("Exception"));
    }
}
