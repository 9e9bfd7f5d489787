/*
 * Builds the race scene from code. It first creates a hidden root for templates, then the
 * GameControl object with its sibling controllers and the audio in Game mode. Next come the camera
 * and two yachts built by the same Yacht helper: the rival gets an EnemyControl on its root, and
 * the player gets the player flag and tag. The water objects and scenery follow. Last comes the UI
 * root with the timing strip, wave results, pause, lever, pump-jet, start game, race data, path,
 * results and tutorial views. Wiring is done through SceneKit.Set with field names as strings. The
 * strip's positions are measured in Second units derived from the screen width.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The Game scene (the race): world yachts and water objects, scenery, and the race canvas
/// (timing strip, lever, pump-jet, start game, results, tutorial hints).
/// </summary>
public static class GameScene
{
    // Colour order of the game's notification arrays: Awesome, Early, Good, Late.
    private static readonly Color[] NOTIFICATION_COLORS = { Color.green, Color.yellow, Color.cyan, Color.red };

    // The strip is laid out in seconds of travel of the wave indicators (GridControl moves them at
    // 0.3 + 0.2 * 20 / 180 panel widths per second, the speed at the start).
    private static float Panel { get { return Screen.width / 2; } }
    /// <summary>
    /// Screen.width is an int, so halving it truncates: 1920 gives a Panel of 960 and 1081 gives
    /// 540. With 960, Second = 960 * (0.3 + 0.0222) ≈ 309.3 pixels.
    /// </summary>
    private static float Second { get { return Panel * (0.3f + 0.2f * 20f / 180f); } }

    public static void Build()
    {
        // Templates parented under this inactive root (the wave indicator and the player action)
        // stay out of the live scene; GridControl receives them as prefab fields.
        GameObject prefabs = Go("Prefabs", null, false);
        GameObject control = Go("GameControl");
        GameControl gameControl = Add<GameControl>(control);
        Add<SmartEnemyControl>(control);
        Add<AnalyticsController>(control);
        Add<AdMobController>(control);
        // The same AudioController type is set to AudioMode.Game here, while the menu sets it to
        // AudioMode.Menu.
        Set(Add<AudioController>(Go("Audio")), "m_mode", AudioMode.Game);

        Animator camera = Add<Animator>(Go("Camera"));
        // Both yachts share the camera Animator; they differ only by lane, with the player at y 0
        // and the rival at y 3, both at x 5.
        BoatControl player = Yacht("Player", 0f, camera);
        BoatControl rival = Yacht("Rival", 3f, camera);
        // EnemyControl sits on the rival's root, the parent of the "Yacht" object. It reaches the
        // pump-jet particle with Find("PumpJet"), which works only while Yacht keeps that child
        // name, because Find returns null for a missing child.
        EnemyControl enemy = Add<EnemyControl>(rival.transform.parent.gameObject);
        Set(enemy, "m_boatControl", rival);
        Set(enemy, "m_yachtSprite", rival.GetComponent<SpriteRenderer>());
        Set(enemy, "m_pumpJetParticle", rival.transform.parent.Find("PumpJet").GetComponent<ParticleSystem>());
        // Only the player is flagged and tagged; GameControl then gets the player's boat, sprite
        // and pump-jet particle the same way the rival's are handed to EnemyControl.
        Set(player, "m_isPlayer", true);
        player.tag = "Player";
        Set(gameControl, "m_boatControl", player);
        Set(gameControl, "m_playerYachtSprite", player.GetComponent<SpriteRenderer>());
        Set(gameControl, "m_pumpJetParticle", player.transform.parent.Find("PumpJet").GetComponent<ParticleSystem>());
        WaterObjects();
        Scenery();

        GameObject ui = Ui("GameUI", null);
        ui.transform.position = new Vector3(0f, 1000f, 0f);
        GameUI gameUI = Add<GameUI>(ui);
        // Grid also receives the hidden prefabs root, so the indicator templates it builds are
        // parented there.
        Set(gameUI, "m_grid", Grid(ui.transform, prefabs.transform));
        Set(gameUI, "m_wavePartResultNotification", WaveResults(ui.transform));
        Button pause = SceneKit.Button("Pause", ui.transform);
        Pause pauseControl = Add<Pause>(pause.gameObject);
        // The Pause component lives on its own button, and the same instance is later given to the
        // tutorial.
        pause.onClick.AddListener(pauseControl.OnPause);
        Label("Text", pause.transform, "race_pause");
        Set(gameControl, "m_pauseButton", pause.gameObject);
        // The lever is returned so that the start-game panel can forward its pointer presses to
        // the same two lever methods.
        LeverArmControl lever = Lever(ui.transform);
        PumpJet(ui.transform);
        StartingGame(ui.transform, lever);
        RaceData raceData = Add<RaceData>(Ui("RaceData", ui.transform));
        Set(raceData, "m_raceTimeText", Text("Time", raceData.transform));
        Set(raceData, "m_speedOfPlayerText", Text("Speed", raceData.transform));
        IndicatorOfPath path = Add<IndicatorOfPath>(Ui("Path", ui.transform));
        Set(path, "m_displayPlayerYacht", Image("Player", path.transform).rectTransform);
        Set(path, "m_displayEnemyYacht", Image("Rival", path.transform).rectTransform);
        Set(gameUI, "m_statisticIU", Statistic(ui.transform));
        Tutorial(ui.transform, pauseControl);
    }

    private static GameObject Ui(string name, Transform parent, bool active = true)
    {
        GameObject go = Go(name, parent, active);
        // Adding a RectTransform replaces the plain Transform, turning the object into a UI
        // element that can be laid out under the canvas.
        go.AddComponent<RectTransform>();
        return go;
    }

    private static GameObject At(GameObject go, float x, float y = 0f)
    {
        // Sets the local position with z fixed at 0 and returns the same object, so calls can be
        // nested inside Box or Ui calls.
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    private static BoxCollider2D Box(GameObject go, float width, float height, string tag = null)
    {
        BoxCollider2D box = Add<BoxCollider2D>(go);
        box.size = new Vector2(width, height);
        // Every box built here is a trigger. A null tag leaves the object's tag as it is, and the
        // zone boxes pass their own names as tags.
        box.isTrigger = true;
        if (tag != null)
        {
            go.tag = tag;
        }
        return box;
    }

    private static void Pointer(GameObject go, UnityAction down, UnityAction up)
    {
        EventTrigger trigger = Add<EventTrigger>(go);
        // C# gives each foreach iteration its own variable, so the down entry's lambda calls down
        // and the up entry's lambda calls up. The event data is dropped.
        foreach (var (type, action) in new[] { (EventTriggerType.PointerDown, down), (EventTriggerType.PointerUp, up) })
        {
            EventTrigger.Entry entry = new EventTrigger.Entry { eventID = type };
            entry.callback.AddListener(data => action());
            trigger.triggers.Add(entry);
        }
    }

    // One hidden child of the view per name, each set into the view's field of the same index.
    private static GameObject[] Children(Component view, string[] names, params string[] fields)
    {
        // Every name gets a child, but only the first fields.Length children are assigned to
        // fields. The precondition is fields.Length <= names.Length, otherwise parts[i] throws.
        // For example, five names with five fields wire all of them.
        GameObject[] parts = Array.ConvertAll(names, name => Ui(name, view.transform, false));
        for (int i = 0; i < fields.Length; i++)
        {
            Set(view, fields[i], parts[i]);
        }
        return parts;
    }

    // The yacht's parent carries the start/forward Animator, the wave reaction its foam.
    private static BoatControl Yacht(string name, float y, Animator camera)
    {
        // Root layout: Yacht (sprite, 4×1 trigger, BoatControl), WaveReaction with a Foam particle
        // child, and PumpJet. The children are looked up by these names elsewhere.
        GameObject root = At(Go(name), 5f, y);
        Add<Animator>(root);
        GameObject yacht = Go("Yacht", root.transform);
        Add<Animator>(yacht);
        Add<SpriteRenderer>(yacht);
        Box(yacht, 4f, 1f);
        GameObject reaction = Go("WaveReaction", root.transform);
        Add<Animator>(reaction);
        Add<ParticleSystem>(Go("Foam", reaction.transform));
        Add<ParticleSystem>(Go("PumpJet", root.transform));
        // BoatControl sits on the Yacht child, so transform.parent from it is the root that holds
        // WaveReaction and PumpJet.
        BoatControl boat = Add<BoatControl>(yacht);
        Set(boat, "m_waveReaction", reaction);
        Set(boat, "m_cameraAnimator", camera);
        return boat;
    }

    // Children follow TypeOfWaterObjects; the wave and the finish cross both yachts' lanes.
    private static void WaterObjects()
    {
        GameObject root = Go("WaterObjects");
        // The Objects parent starts at x 15, ahead of the yachts at x 5.
        GameObject objects = At(Go("Objects", root.transform), 15f);
        Set(Add<WaterObjects>(root), "m_parent", objects.transform);
        // The wave box is 8 high with its centre at y 1.5, so it spans y -2.5 to 5.5 and covers
        // the player at y 0 and the rival at y 3. Wave, Start and Finish start inactive.
        Box(Go("Wave", objects.transform, false), 1f, 8f, "Wave").offset = new Vector2(0f, 1.5f);
        Add<SpriteRenderer>(Go("Start", objects.transform, false));
        GameObject finish = Go("Finish", objects.transform, false);
        // The finish box has the same span as the wave but no tag; it is identified by its
        // FinishTrigger component.
        Box(finish, 1f, 8f).offset = new Vector2(0f, 1.5f);
        Add<FinishTrigger>(finish);
    }

    private static void Scenery()
    {
        GameObject environment = Go("Environment");
        GameObject spawned = Go("Objects", environment.transform);
        // Pools are indexed by layer: layer 0 holds two sailboats, layer 1 a liner and a balloon,
        // and layer 2 a lighthouse.
        string[][] pools = { new[] { "Sailboat_1", "Sailboat_2" }, new[] { "Liner", "AirBalloon" }, new[] { "LightHouse" } };
        var layers = new EnvironmentControlNew.EnvironmentObjects[3];
        for (int i = 0; i < 3; i++)
        {
            // The cast assumes EnvironmentLayer has members 0 to 2. Their names prefix the pool,
            // spawn and destroy objects.
            var layer = (EnvironmentControlNew.EnvironmentLayer)i;
            GameObject pool = Go(layer + "Pool", environment.transform);
            foreach (string art in pools[i])
            {
                GameObject item = Go(art, pool.transform, false);
                Add<SpriteRenderer>(item);
                Add<EnvironmentObjectControl>(item);
            }
            // Values scale with the layer index. For i = 1: spawn at (30, 7), destroy at (-30, 7),
            // SpawnTime {3, 6} and StartSpeed 2. Layer 0 gets {2, 4} and speed 3; layer 2 gets {4,
            // 8} and speed 1.
            layers[i] = new EnvironmentControlNew.EnvironmentObjects
            {
                Layer = layer,
                Pool = pool.transform,
                SpawnPosition = At(Go(layer + "Spawn", environment.transform), 30f, 6f + i).transform,
                DestroyPosition = At(Go(layer + "Destroy", environment.transform), -30f, 6f + i).transform,
                SpawnTime = new[] { 2f + i, 4f + 2 * i },
                StartSpeed = 3f - i
            };
        }
        EnvironmentControlNew control = Add<EnvironmentControlNew>(environment);
        Set(control, "m_environmentObjectsParent", spawned.transform);
        Set(control, "m_objects", layers);

        GameObject tiles = Go("Tiles");
        for (int i = 0; i < 3; i++)
        {
            // One tile object per TypeOfWaterLayer 0 to 2. Minimum speeds are 0.2, 0.3, 0.4 and
            // maximum speeds 0.6, 0.8, 1.0.
            GameObject tile = Go(((TypeOfWaterLayer)i).ToString(), tiles.transform);
            Add<Animator>(tile);
            TilesControl control2 = Add<TilesControl>(tile);
            Set(control2, "m_typeOfWaterLayer", (TypeOfWaterLayer)i);
            Set(control2, "m_minSpeed", 0.2f + 0.1f * i);
            Set(control2, "m_maxSpeed", 0.6f + 0.2f * i);
        }

        GameObject gulls = Go("Seagulls");
        Add<SeagullsController>(gulls);
        for (int i = 0; i < 3; i++)
        {
            Add<Animator>(Go("SeaGull" + i, gulls.transform));
        }

        GameObject front = Go("FirstPlan");
        GameObject frontObject = Go("Object", front.transform);
        Add<SpriteRenderer>(frontObject);
        Animator animator = Add<Animator>(frontObject);
        // The front object's Animator starts disabled, and the control is given 3 seconds as
        // m_timeToOnAnimator.
        animator.enabled = false;
        TestFirstPlanObjectsControl firstPlan = Add<TestFirstPlanObjectsControl>(frontObject);
        Set(firstPlan, "m_timeToOnAnimator", 3f);
        // The Swap clip's callback calls CanSwitch and then plays Swap again, so the same 7-second
        // clip is chained each time the callback runs.
        animator.AddClip("Swap", 7f, () => { firstPlan.CanSwitch(); animator.Play("Swap"); });
        animator.Play("Swap");
        // All four entries always show except the gulls, which show at chance 0.5. The balloon and
        // the gulls are marked as prefabs and move at 0.8 and 1.2 speed.
        Set(Add<TempEnvironmentControl>(front), "m_environmentObjects", new[]
        {
            new EnvironmentObject { name = EnvironmentObjectName.Palm, chanceToShow = 1f, speed = 1f },
            new EnvironmentObject { name = EnvironmentObjectName.LightHouse, chanceToShow = 1f, speed = 1f },
            new EnvironmentObject { name = EnvironmentObjectName.AirBalloon, isPrefab = true, chanceToShow = 1f, speed = 0.8f },
            new EnvironmentObject { name = EnvironmentObjectName.SeaGulls, isPrefab = true, chanceToShow = 0.5f, speed = 1.2f }
        });
    }

    // Timing strip: wave indicators enter at the panel width and pass the Line (the player
    // indicator) two seconds later; the end collider removes them after the Line.
    private static GridControl Grid(Transform ui, Transform prefabs)
    {
        GameObject grid = Ui("Grid", ui);
        GridControl control = Add<GridControl>(grid);
        Image background = Image("Background", grid.transform);
        background.color = Color.black;
        RectTransform mask = Ui("Mask", grid.transform).GetComponent<RectTransform>();
        // The mask is two panel widths wide: 1920 pixels for a 960 panel.
        mask.sizeDelta = new Vector2(2 * Panel, 100f);
        RectTransform[] panels = { Image("Grid0", mask).rectTransform, Image("Grid1", mask).rectTransform };
        Image line = Image("Line", mask);
        // The Line sits two seconds of travel before the panel edge. With Panel 960 and Second
        // 309.3, that is 960 − 618.7 ≈ 341.3.
        At(line.gameObject, Panel - 2f * Second);
        Add<Animator>(line.gameObject);
        Box(line.gameObject, 2f, 100f);
        Set(Add<Line>(line.gameObject), "m_grid", control);
        // WaveStart is centred 1.4 seconds past the panel edge and is one Second wide, so with the
        // numbers above it spans about 1238 to 1548.
        Box(At(Ui("WaveStart", mask), Panel + 1.4f * Second), Second, 100f);
        // Find works because Ui named the child "WaveStart" under the mask; m_isStart tells this
        // collider from WaveEnd.
        Set(Add<WaveCollider>(mask.Find("WaveStart").gameObject), "m_isStart", true);
        // WaveEnd sits half a second of travel beyond the Line, at 960 − 773.3 ≈ 186.7, so
        // indicators are removed only after passing it.
        Box(At(Ui("WaveEnd", mask), Panel - 2.5f * Second), 2f, 100f);
        Add<WaveCollider>(mask.Find("WaveEnd").gameObject);

        GameObject wave = Ui("WaveIndicator", prefabs);
        Image("Wave", wave.transform);
        // Stop part in seconds from the indicator's left end: a good zone centred at 0.5 that is 1
        // wide, an awesome zone at 1.25 that is 0.5 wide, and a penultimate zone at 1.35. With
        // Second 309.3, the good zone is centred at 154.7 and is 309.3 wide.
        Part(wave.transform, "StopPart", "GoodStopZone", 0.5f, 1f, "AwesomeStopZone", 1.25f, 0.5f, "PenultimateRedZone", 1.35f);
        // The gas part mirrors the stop part: the awesome zone comes first at 1.95, the good zone
        // follows at 2.7, and the penultimate zone lies between them at 2.25.
        Part(wave.transform, "GasPart", "AwesomeGasZone", 1.95f, 0.5f, "GoodGasZone", 2.7f, 1f, "PenultimateGreenZone", 2.25f);
        Set(control, "m_prefabOfWaveIndicator", wave);
        Set(control, "m_prefabOfPlayerAction", Image("PlayerAction", prefabs).gameObject);
        Set(control, "m_grids", panels);
        Set(control, "m_mask", mask);
        Set(control, "m_lengthOfWaveIndicator", 0.5f);
        // The strip and the wave results both receive NOTIFICATION_COLORS, so they share one
        // colour order.
        Set(control, "m_notificationColors", NOTIFICATION_COLORS);
        Set(control, "m_playerIndicatorImage", line);
        Set(control, "m_colouredBackgroundImage", background);
        return control;
    }

    // A wave part: child 0 its bar, 1 and 2 the zones that bound it, 3 the penultimate zone
    // (centres and widths in seconds of travel from the indicator's left end).
    private static void Part(Transform wave, string name, string start, float startAt, float startWidth,
        string end, float endAt, float endWidth, string penultimate, float penultimateAt)
    {
        GameObject part = Ui(name, wave);
        // The creation order fixes the child indices described above; reordering these calls
        // shifts which child is the bar and which are the zones.
        Image("Bar", part.transform);
        Box(At(Ui(start, part.transform), startAt * Second), startWidth * Second, 80f, start);
        Box(At(Ui(end, part.transform), endAt * Second), endWidth * Second, 80f, end);
        // The penultimate zone is always 0.1 seconds of travel wide and is tagged with its own
        // name, like the other zones.
        Box(At(Ui(penultimate, part.transform), penultimateAt * Second), 0.1f * Second, 80f, penultimate);
    }

    private static WavePartResultNotification WaveResults(Transform ui)
    {
        GameObject root = Ui("WaveResults", ui);
        WavePartResultNotification notification = Add<WavePartResultNotification>(root);
        foreach (string name in new[] { "Start", "Before", "After" })
        {
            Image background = Image(name, root.transform);
            Add<Animator>(background.gameObject);
            Text("Text", background.transform);
            // The field name is built from the child name: "Start" gives
            // m_startingGameResultNotification, and "Before" gives
            // m_waveBeforePartResultNotification.
            Set(notification, "m_" + (name == "Start" ? "startingGame" : "wave" + name + "Part") + "ResultNotification", background.transform);
        }
        Set(notification, "m_waveTextAnimator", Add<Animator>(Ui("WaveText", root.transform)));
        Set(notification, "m_notificationColors", NOTIFICATION_COLORS);
        return notification;
    }

    private static LeverArmControl Lever(Transform ui)
    {
        GameObject lever = Image("Lever", ui).gameObject;
        // A legacy Animation gets a one-second clip named "Lever"; m_animationName must hold that
        // same name.
        Add<Animation>(lever).AddClip("Lever", 1f);
        LeverArmControl control = Add<LeverArmControl>(lever);
        Set(control, "m_animationName", "Lever");
        Set(control, "m_leverUpSpeed", 500f);
        Set(control, "m_leverDownSpeed", 250f);
        // Pressing the lever image calls GasButtonPushed, and releasing it calls
        // GasButtonNotPushed.
        Pointer(lever, control.GasButtonPushed, control.GasButtonNotPushed);
        return control;
    }

    private static void PumpJet(Transform ui)
    {
        PumpJet pumpJet = Add<PumpJet>(Ui("PumpJet", ui));
        GameObject panel = Ui("Panel", pumpJet.transform, false);
        Button button = SceneKit.Button("Button", panel.transform, pumpJet.OnActive);
        // This listener is added after the one SceneKit.Button attaches, so the button disables
        // itself once clicked.
        button.onClick.AddListener(() => button.interactable = false);
        Label("Text", button.transform, "nitrous");
        Image circle = Image("Circle", panel.transform);
        // The circle starts full.
        circle.fillAmount = 1f;
        Set(pumpJet, "m_pumpJetPanel", panel);
        Set(pumpJet, "m_pumpJetCircle", circle);
    }

    // The start game: the yacht icon turns after the sector while the lever (or the panel) is held.
    private static void StartingGame(Transform ui, LeverArmControl lever)
    {
        StartingGame game = Add<StartingGame>(Ui("StartingGame", ui));
        GameObject panel = Ui("Panel", game.transform, false);
        Add<Image>(panel);
        // The panel needs an Image to receive pointer events; presses on it are forwarded to the
        // lever.
        Pointer(panel, lever.GasButtonPushed, lever.GasButtonNotPushed);
        Transform zonaParent = Ui("ZonaParent", panel.transform).transform;
        Image zona = Image("Zona", zonaParent);
        Set(game, "m_parent", panel);
        Set(game, "m_zonaParent", zonaParent);
        // The field name m_zonaTransfrom is kept exactly as StartingGame spells it, because Set
        // finds the field by this string.
        Set(game, "m_zonaTransfrom", zona.transform);
        Set(game, "m_zonaImage", zona);
        Set(game, "m_yacht", Image("Yacht", panel.transform).transform);
        Set(game, "m_centerCircleText", Text("CenterText", panel.transform));
        Set(game, "m_lineImage", Image("Line", panel.transform));
        Set(game, "m_goodColor", Color.green);
        Set(game, "m_badColor", Color.red);
        // The sector's x scale ranges from 0.5 to 1.5.
        Set(game, "m_minSectorScaleX", 0.5f);
        Set(game, "m_maxSectorScaleX", 1.5f);
    }

    private static StatisticUI Statistic(Transform ui)
    {
        StatisticUI statistic = Add<StatisticUI>(Ui("Statistic", ui));
        GameObject panel = Ui("Panel", statistic.transform, false);
        Image girlBackground = Image("GirlBackground", panel.transform);
        Image girl = Image("Girl", panel.transform);
        Image titleBackground = Image("TitleBackground", panel.transform);
        Text title = Text("Title", titleBackground.transform);
        Set(statistic, "m_statisticPanel", panel);
        Set(statistic, "m_animator", Add<Animator>(panel));
        // The animator list is empty, and the two girl sprites are left as null slots.
        Set(statistic, "m_animators", new Animator[0]);
        Set(statistic, "m_titleOfResult", title);
        // The same title Text serves as both the result title and the result text.
        Set(statistic, "m_resultText", title);
        Set(statistic, "m_resultTextShadow", Add<Shadow>(title.gameObject));
        Set(statistic, "m_resultTextBG", titleBackground);
        Set(statistic, "m_textOfResult", Text("Description", panel.transform));
        Set(statistic, "m_timeDifference", Text("TimeDifference", panel.transform));
        Set(statistic, "m_softReward", Text("SoftReward", panel.transform));
        Set(statistic, "m_reputationReward", Text("ReputationReward", panel.transform));
        Set(statistic, "m_girl", girl);
        Set(statistic, "m_girls", new Sprite[2]);
        Set(statistic, "m_girlBG", girlBackground);
        // Each colour array has two entries, paired by index across the girl background, the text,
        // the shadow and the text background.
        Set(statistic, "m_girlBGColors", new[] { Color.yellow, Color.gray });
        Set(statistic, "m_resultTextColors", new[] { Color.white, Color.gray });
        Set(statistic, "m_resultTextShadowColors", new[] { Color.black, Color.black });
        Set(statistic, "m_resultTextBGColors", new[] { Color.green, Color.red });
        Label("RewardTitle", panel.transform, "race_reward");
        // The menu button calls StatisticUI.OpenMenu, and its label uses the "menu_continue" key.
        Label("Text", SceneKit.Button("MenuButton", panel.transform, statistic.OpenMenu).transform, "menu_continue");
        return statistic;
    }

    // Hint views listen while their objects are active; their panels stay hidden until a hint.
    private static void Tutorial(Transform ui, Pause pause)
    {
        GameObject root = Ui("Tutorial", ui);
        TutorialControl control = Add<TutorialControl>(root);
        Button close = SceneKit.Button("CloseHint", root.transform);
        Label("Text", close.transform, "menu_ok");
        // The close button and the lever blocker both start hidden.
        close.gameObject.SetActive(false);
        Set(control, "m_closeButton", close);
        Set(control, "m_tempNotAllowLever", Ui("LeverBlocker", root.transform, false));
        Set(control, "m_pause", pause);

        AttractToLeverView lever = Add<AttractToLeverView>(Ui("Lever", root.transform));
        GameObject[] leverParts = Children(lever, new[] { "Panel", "TextPanel", "NPC", "Hand", "Arrow" },
            "m_attractToLeverPanel", "m_attractToLeverTextPanel", "m_attractToLeverNPC", "m_attractToLeverHand",
            "m_attractToLeverArrow");
        // Index 1 is "TextPanel", so the lever hint's text goes under that child.
        Set(lever, "m_leverText", Text("Text", leverParts[1].transform));

        AttractToIndicatorView indicator = Add<AttractToIndicatorView>(Ui("Indicator", root.transform));
        GameObject[] indicatorParts = Children(indicator,
            new[] { "Panel", "FirstWaveArrow", "CurrentStateArrow", "TextPanel", "NPC" }, "m_attractToIndicatorPanel",
            "m_attractToFirstWaveArrow", "m_attractToCurrentStateArrow", "m_indicatorTextPanel", "m_npc");
        // Index 3 is "TextPanel" in this list, so the indicator hint's text goes there.
        Set(indicator, "m_indicatorText", Text("Text", indicatorParts[3].transform));

        AttractToPumpJetView pumpJet = Add<AttractToPumpJetView>(Ui("PumpJet", root.transform));
        GameObject[] pumpJetParts = Children(pumpJet, new[] { "Panel", "Arrow" }, "m_attractToPumpJetPanel",
            "m_attractToPumpJet");
        // The pump-jet hint has no separate text panel; its text sits under Panel at index 0.
        Set(pumpJet, "m_attractToPumpJetText", Text("Text", pumpJetParts[0].transform));

        AttractToStartingGameView start = Add<AttractToStartingGameView>(Ui("StartingGame", root.transform));
        GameObject[] startParts = Children(start, new[] { "Panel", "YachtIconTextPanel", "YachtIconArrow",
            "GoodZoneTextPanel", "GoodZoneArrow", "FinishTextPanel", "FinishArrow" }, "m_attractToStartingGamePanel",
            "m_attractToYachtIconTextPanel", "m_attractToYachtIconArrow", "m_attractToGoodZoneTextPanel",
            "m_attractToGoodZoneArrow", "m_attractToStartingGameFinishTextPanel", "m_attractToStartingGameFinishArrow");
        // Indices 1, 3 and 5 are the three text panels, and each gets a localised label.
        Label("Text", startParts[1].transform, "yacht_icon_text_hint");
        Label("Text", startParts[3].transform, "good_zone_text_hint");
        Label("Text", startParts[5].transform, "good_starting_game");
        // The circle text hangs from the view itself rather than from its panel, and it starts
        // hidden.
        Text circleText = Text("CircleText", start.transform);
        circleText.gameObject.SetActive(false);
        Set(start, "m_startingGameText", circleText);
        Set(start, "m_colorsForText", new[] { Color.green, Color.red });
    }
}
