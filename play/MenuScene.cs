/*
 * Builds the menu scene from code. First comes a persistent root, then the city, a hidden prefabs
 * root, and a 1920×1080 canvas filled with the screens, top bar, bottom and right panels, map,
 * dialogs, store and hints. After those come the yacht and, last, the controllers. Static fields
 * connect the helpers: s_prefabs is set before BottomPanel parents its button templates to it.
 * s_audio and s_store are assigned only in Controllers, which is why the buttons and toggles built
 * earlier read them inside lambdas at click time. Comp and SceneKit.Set wire the components by
 * field-name strings.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The Menu scene as its scene file would hold it: the persistent objects, the city and yacht, the UI canvas
/// (screens, panels, map, dialogs, store, hints) and the controllers, created last so that the views subscribe first.
/// </summary>
public static partial class MenuScene
{
    /// <summary>
    /// This one green serves as the filled and selected colour across the energy bar, the upgrade
    /// bar and the spec titles.
    /// </summary>
    private static readonly Color Green = new Color(0.3f, 0.85f, 0.3f);
    /// <summary>
    /// Five colours, given both to the shop's yacht icons and to both ends of the energy gradient.
    /// </summary>
    private static readonly Color[] Classes = { Color.white, Color.green, Color.blue, Color.magenta, Color.yellow };
    /// <summary>
    /// Localisation keys for the three specs. The upgrade view uses them as names, and the right
    /// panel labels its slots with them, in the same order as its slot names.
    /// </summary>
    private static readonly string[] SpecKeys = { "max_speed", "acceleration", "nitrous" };

    /// <summary>
    /// Assigned only in Controllers; the store button's lambda dereferences it when clicked.
    /// </summary>
    private static PurchaseManager s_store;
    /// <summary>
    /// Assigned only in Controllers. The sound toggles and the Nav click sound read it when they
    /// fire, so a click before Controllers runs would find it null.
    /// </summary>
    private static AudioController s_audio;
    /// <summary>
    /// Set in Build before BottomPanel, which parents the upgrade and yacht button templates under
    /// this inactive root.
    /// </summary>
    private static Transform s_prefabs;

    public static void Build()
    {
        Persistent();
        GameObject city = SceneKit.Go("City");
        // Comp takes name–value pairs: the city gets a one-element sprite renderer array and the
        // menu flag.
        Comp<CityLoader>(city, "m_spriteRenderers", new[] { SceneKit.Add<SpriteRenderer>(city) }, "m_isMenu", true);
        s_prefabs = SceneKit.Go("Prefabs", null, false).transform;

        GameObject canvasGo = SceneKit.Go("Canvas");
        Canvas canvas = SceneKit.Add<Canvas>(canvasGo);
        SceneKit.Add<CanvasScaler>(canvasGo).referenceResolution = new Vector2(1920, 1080);
        canvasGo.GetComponent<RectTransform>().sizeDelta = new Vector2(1920, 1080);
        Transform ui = canvasGo.transform;

        Transform screens = Screens(ui);
        // The path relies on the names used in Screens. The shop screen's Content child starts
        // inactive, because only screen 0 has its content active.
        Text locked = SceneKit.Text("Locked", screens.Find("Shop/Content"));
        Top(ui);
        // The bars come back as shop then upgrade, the order Controllers relies on.
        BottomBar[] bars = BottomPanel(ui, canvas);
        RightPanel(ui);
        Map(ui);
        Dialogs(ui);
        Store(ui);
        Hints(ui);

        GameObject yacht = SceneKit.Go("Yacht");
        Animator yachtAnimator = SceneKit.Add<Animator>(yacht);
        // ShopController.Instance is read when the clip callback runs, so the controller created
        // later in Controllers is in place by then.
        yachtAnimator.AddClip("ChangeYacht", 0.3f, () => ShopController.Instance.ChangeYachtSprite());
        Comp<YachtSpriteView>(yacht, "m_sprite", SceneKit.Add<SpriteRenderer>(yacht), "m_lockedText", locked, "m_animator", yachtAnimator);

        Controllers(screens, bars);
    }

    /// <summary>
    /// One root kept across scene loads (DontDestroy allows a single one): the game data, the profile, the texts,
    /// the loading overlay and the tutorial funnel, which the Game scene reaches too.
    /// </summary>
    private static void Persistent()
    {
        GameObject root = SceneKit.Go("DontDestroy");
        // The persistent root carries the game data, profile and localisation components; the
        // loader and the tutorial funnel are its children.
        SceneKit.Add<DontDestroy>(root);
        SceneKit.Add<DataOfGame>(root);
        SceneKit.Add<ProfileController>(root);
        SceneKit.Add<LocalizationManager>(root);
        GameObject loader = SceneKit.Go("SceneLoader", root.transform);
        SceneKit.Add<SceneLoader>(loader);
        Image overlay = SceneKit.Image("Loader", loader.transform);
        SceneKit.Add<LoadingYachtController>(overlay.gameObject);
        // The loading overlay starts hidden; its label is still added as its child.
        overlay.gameObject.SetActive(false);
        SceneKit.Label("Text", overlay.transform, "menu_loading");
        SceneKit.Add<TutorialFunnel>(SceneKit.Go("TutorialFunnel", root.transform));
    }

    private static Transform Screens(Transform ui)
    {
        Transform screens = Ui("Screens", ui);
        string[] names = { "Main", "Upgrade", "Shop" };
        string[] titles = { "menu_harbor", "menu_upgrade", "menu_shop" };
        Animator[] animators = new Animator[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            Transform screen = Ui(names[i], screens);
            // The loop index becomes the screen number: 0 Main, 1 Upgrade, 2 Shop. These are the
            // indices passed to LaunchOpenScreenByIndex by the navigation buttons.
            ScreenItem item = Comp<ScreenItem>(screen.gameObject, "m_screenNumber", i);
            Animator animator = animators[i] = SceneKit.Add<Animator>(screen.gameObject);
            // Only the sideways clips call EndAnimation when they finish; the backward and forward
            // clips have no callback.
            animator.AddClip("IsRight", 0.5f, item.EndAnimation);
            animator.AddClip("IsLeft", 0.5f, item.EndAnimation);
            animator.AddClip("IsBackward", 0.5f);
            animator.AddClip("IsForward", 0.5f);
            // Only the Main screen's content starts active.
            SceneKit.Label("Title", Ui("Content", screen, i == 0), titles[i]);
        }
        // The back button returns to screen 0 and starts hidden.
        Button back = Nav("BackButton", ui, () => ScreenController.Instance.LaunchOpenScreenByIndex(0), "menu_back");
        back.gameObject.SetActive(false);
        Comp<ScreenView>(screens.gameObject, "m_screens", screens, "m_screenAnimators", animators, "m_backBtn", back.gameObject);
        return screens;
    }

    private static void Top(Transform ui)
    {
        Transform top = Ui("Top", ui);
        // CurrencyView must exist before the Currency calls, because Currency fetches it with
        // GetComponent and would otherwise get null.
        Comp<CurrencyView>(top.gameObject);
        Currency(top, "Soft");
        Currency(top, "Hard");

        Button energy = SceneKit.Button("Energy", top, () => EnergyController.Instance.OpenEnergyPanel());
        Text energyText = SceneKit.Text("Value", energy.transform);
        Transform bar = Ui("Bar", energy.transform);
        Image background = SceneKit.Image("Background", bar);
        Image gradient = SceneKit.Image("Gradient", bar);
        Image border = SceneKit.Image("RightBorder", bar);
        // The progress bar gets its gradient and border rects, a 0.1 step, full-state anchors, and
        // border colours that go from white to Green.
        EnergyProgressBarController progress = Comp<EnergyProgressBarController>(bar.gameObject,
            "m_gradient", gradient.GetComponent<RectTransform>(), "m_rightBorder", border.GetComponent<RectTransform>(),
            "m_step", 0.1f, "m_gradientAnchorXFull", new Vector2(0, 1), "m_rightBorderAnchorXFull", new Vector2(0.98f, 1),
            "m_bgImage", background, "m_rightBorderImage", border, "m_colorsForRightBorder", new[] { Color.white, Green },
            "m_gradientMaterial", new Material { name = "Gradient" }, "m_gradientLeftColors", Classes, "m_gradientRightColors", Classes);

        // The refill panel hangs from the canvas, not from the top bar, and starts hidden.
        Transform refill = Ui("EnergyRefill", ui, false);
        SceneKit.Label("Title", refill, "menu_fuel");
        Button video = Btn("VideoButton", refill, () => EnergyController.Instance.ShowAdsForReward(), "menu_video");
        Button buy = Btn("BuyButton", refill, () => EnergyController.Instance.EnergyRefillPurchase(), "menu_refill");
        Btn("CloseButton", refill, () => EnergyController.Instance.CloseEnergyPanel(), "menu_close");
        Comp<EnergyView>(top.gameObject, "m_energyText", energyText, "m_energyProgressBar", progress,
            "m_parentOfEnergyRefill", refill.gameObject, "m_watchAdBtn", video, "m_buyBtn", buy);

        Transform level = Ui("Level", top);
        Text notFilled = SceneKit.Text("Text", level);
        RectTransform mask = Ui("Mask", level);
        // The mask covers the bottom fifth of the level area, over the second, filled copy of the
        // level text.
        mask.anchorMax = new Vector2(1, 0.2f);
        Text filled = SceneKit.Text("Text", mask);
        // The level-up panel also hangs from the canvas and starts hidden.
        Transform panel = Ui("LevelUp", ui, false);
        SceneKit.Label("Title", panel, "menu_level_up");
        Text levelText = SceneKit.Text("Level", panel);
        Text reward = SceneKit.Text("Reward", panel);
        Btn("CloseButton", panel, () => ExperienceController.Instance.CloseLevelPanel(), "menu_close");
        Comp<ExperienceView>(top.gameObject, "m_panel", panel.gameObject, "m_levelText", levelText, "m_hardRewardText", reward,
            "m_colouredLevelTextMask", mask, "m_notFilledLevelText", notFilled, "m_filledLevelText", filled);

        // The toggles pass their new state straight to the audio controller found in s_audio when
        // they change.
        Toggle sound = Switch("Sound", top, on => s_audio.ToggleSFX(on), "menu_sound");
        Toggle music = Switch("Music", top, on => s_audio.ToggleMusic(on), "menu_music");
        Comp<AudioView>(top.gameObject, "m_sfxToggle", sound, "m_musicToggle", music);
    }

    private static void Currency(Transform top, string name)
    {
        Transform currency = Ui(name, top);
        Animator icon = SceneKit.Add<Animator>(SceneKit.Image("Icon", currency).gameObject);
        Text value = SceneKit.Text("Value", currency);
        AnimatedNumberText number = SceneKit.Add<AnimatedNumberText>(value.gameObject);
        CurrencyView view = top.GetComponent<CurrencyView>();
        // The field names are built from the currency name: "Soft" gives
        // m_softCurrencyAnimatedNumberText, m_currencySoftIcon and m_currencySoftText.
        SceneKit.Set(view, "m_" + name.ToLower() + "CurrencyAnimatedNumberText", number);
        SceneKit.Set(view, "m_currency" + name + "Icon", icon);
        SceneKit.Set(view, "m_currency" + name + "Text", value);
    }

    private static BottomBar[] BottomPanel(Transform ui, Canvas canvas)
    {
        Transform bottom = Ui("BottomPanel", ui);
        Transform main = Ui("Main", bottom);
        Nav("ShopButton", main, () => ScreenController.Instance.LaunchOpenScreenByIndex(2), "menu_shop");
        Nav("UpgradeButton", main, () => ScreenController.Instance.LaunchOpenScreenByIndex(1), "menu_upgrade");
        // The shop and upgrade buttons open screens 2 and 1, while the map button toggles the map
        // instead.
        Nav("MapButton", main, () => MapController.Instance.SetActiveMap(true), "menu_map");

        Transform upgradePanel = Ui("Upgrade", bottom);
        RectTransform specs = Ui("Specs", upgradePanel);
        // This button is a template under the hidden prefabs root; the carousel gets it as its
        // button prefab.
        Button specButton = SceneKit.Button("SpecButton", s_prefabs);
        SceneKit.Text("Text", specButton.transform);
        Transform pips = Ui("Pips", specButton.transform);
        // The template gets one pip image per upgrade step, up to
        // StaticManager.LIMIT_OF_NUMBER_FOR_UPGRADE.
        for (int p = 0; p < StaticManager.LIMIT_OF_NUMBER_FOR_UPGRADE; p++)
        {
            SceneKit.Image("Pip" + p, pips);
        }
        BottomBar upgradeBar = Carousel(upgradePanel, specs, specButton.gameObject, canvas);
        // m_bottonBar is kept as the component spells it.
        Comp<UpgradeView>(upgradePanel.gameObject, "m_bottonBar", upgradeBar, "m_keysOfName", SpecKeys);

        Transform shopPanel = Ui("Shop", bottom);
        Button prefab = SceneKit.Button("YachtButton", s_prefabs);
        SceneKit.Text("Name", prefab.transform);
        SceneKit.Image("Icon", prefab.transform);
        SceneKit.Text("Class", prefab.transform);
        BottomBar shopBar = Carousel(shopPanel, Ui("Content", shopPanel), prefab.gameObject, canvas);

        // The bottom panels are in screen order (main, upgrade, shop), matching the screen indices
        // 0 to 2.
        Comp<PanelBottomView>(bottom.gameObject, "m_animator", SceneKit.Add<Animator>(bottom.gameObject),
            "m_panelsBottom", new[] { main.gameObject, upgradePanel.gameObject, shopPanel.gameObject });
        Comp<ShopView>(bottom.gameObject, "m_bottonBar", shopBar, "m_yachtIconColors", Classes);
        Comp<UpgradeBottomBarView>(bottom.gameObject, "m_bottomPanel", specs, "m_colors", new[] { Color.white, Green, Color.clear },
            "m_buttonSprites", new[] { new Sprite { name = "Empty" }, new Sprite { name = "Filled" } }, "m_selectedButtonColor", Green, "m_defaultButtonColor", Color.white);
        // The order shop, then upgrade, is what Controllers reads as bars[0] and bars[1].
        return new[] { shopBar, upgradeBar };
    }

    private static BottomBar Carousel(Transform panel, RectTransform content, GameObject prefab, Canvas canvas)
    {
        // Each carousel gets its content rect, a new Center child, its button template and the
        // canvas.
        return Comp<BottomBar>(panel.gameObject, "m_contentPanel", content, "m_center", Ui("Center", panel),
            "m_buttonPrefab", prefab, "m_canvas", canvas);
    }

    private static void RightPanel(Transform ui)
    {
        Transform right = Ui("RightPanel", ui);
        Transform panel = Ui("Panel", right);
        Animator animator = SceneKit.Add<Animator>(panel.gameObject);
        animator.AddClip("Show", 0.3f, null, "Temp");

        Transform main = Ui("Main", panel);
        // The store opens through s_store, read at click time.
        Btn("StoreButton", main, () => s_store.OpenShopOfPurchases(), "menu_store");

        Transform upgrade = Ui("Upgrade", panel);
        Transform upgradeButtons = Ui("Buttons", upgrade);
        // The soft-currency button shows its price as text, while the hard-currency button carries
        // a localised "menu_buy" label.
        Text upgradePrice = SceneKit.Text("Price", SceneKit.Button("Soft", upgradeButtons, () => UpgradeController.Instance.UpgradePurchaseBySoft()).transform);
        Btn("Hard", upgradeButtons, () => UpgradeController.Instance.UpgradePurchaseByHard(), "menu_buy");
        Comp<UpgradePurchaseView>(right.gameObject, "m_parentOfButtons", upgradeButtons.gameObject, "m_softPriceButton", upgradePrice);

        Transform shop = Ui("Shop", panel);
        Transform purchase = Ui("Purchase", shop);
        Text soft = SceneKit.Text("Price", SceneKit.Button("Soft", purchase, () => ShopController.Instance.YachtPurchaseBySoft()).transform);
        Text hard = SceneKit.Text("Price", SceneKit.Button("Hard", purchase, () => ShopController.Instance.YachtPurchaseByHard()).transform);
        // The choose and locked panels start hidden, leaving the purchase panel shown.
        Transform choose = Ui("Choose", shop, false);
        Text chooseText = SceneKit.Text("Text", SceneKit.Button("Button", choose, () => ShopController.Instance.SetActiveOfYacht()).transform);
        Transform locked = Ui("Locked", shop, false);
        SceneKit.Label("Text", locked, "menu_locked");
        Comp<ShopButtonsView>(right.gameObject, "m_purchasePanel", purchase.gameObject, "m_choosePanel", choose.gameObject,
            "m_disabledPanel", locked.gameObject, "m_chooseButtonText", chooseText, "m_softPriceButtonText", soft, "m_hardPriceButtonText", hard);

        // The specs panel starts hidden.
        Transform specs = Ui("Specs", panel, false);
        string[] names = { "MaxSpeed", "Acceleration", "Nitrous" };
        for (int i = 0; i < names.Length; i++)
        {
            Transform slot = Ui(names[i], specs);
            SceneKit.Text("Value", Ui("Current", slot));
            // The Next value starts hidden.
            SceneKit.Text("Value", Ui("Next", slot, false));
            Transform bar = Ui("Bar", slot);
            SceneKit.Image("Next", bar);
            // Current is created after Next, so it is drawn on top of Next within the bar.
            SceneKit.Image("Current", bar);
            // SpecKeys is indexed with the slot index, so the names array and SpecKeys must keep
            // the same length and order.
            SceneKit.Label("Name", slot, SpecKeys[i]);
        }
        Comp<SpecsView>(right.gameObject, "m_titleColors", new[] { Color.white, Green, Color.clear }, "m_specsPanel", specs);
        Comp<PanelRightView>(right.gameObject, "m_animator", animator, "m_panels", new[] { main.gameObject, upgrade.gameObject, shop.gameObject },
            "m_specsPanel", specs.gameObject);
    }

    private static void Controllers(Transform screens, BottomBar[] bars)
    {
        Transform root = SceneKit.Go("Controllers").transform;
        Ctl<YachtController>(root);
        Ctl<StoryController>(root);
        Ctl<HintController>(root);
        Ctl<ZoneController>(root);
        Ctl<ResourcesManager>(root);
        Ctl<RateAppController>(root);
        Ctl<CareerController>(root);
        Ctl<EnergyController>(root);
        Ctl<ExperienceController>(root);
        // bars[0] is the shop carousel and bars[1] the upgrade carousel; each gets its
        // controller's object.
        SceneKit.Set(bars[0], "m_screenController", Ctl<ShopController>(root).gameObject);
        SceneKit.Set(bars[1], "m_screenController", Ctl<UpgradeController>(root).gameObject);
        Ctl<MapController>(root);
        SceneKit.Set(Ctl<ScreenController>(root), "m_screensParent", screens);
        Ctl<LoadOfGame>(root);
        Ctl<PushController>(root);
        // s_audio is set only here, after the UI that calls it has been built.
        s_audio = Comp<AudioController>(SceneKit.Go("AudioController", root), "m_mode", AudioMode.Menu);
        Purchaser purchaser = Ctl<Purchaser>(root);
        // The purchase manager is built with the purchaser created just before it; s_store is set
        // only here.
        s_store = Comp<PurchaseManager>(SceneKit.Go("PurchaseManager", root), "m_purchaser", purchaser);
        RewardedVideo video = Ctl<RewardedVideo>(root);
        GameObject analytics = SceneKit.Go("Analytics", root);
        SceneKit.Add<InappAnalytics>(analytics);
        Comp<GoogleAnalytics>(analytics, "analytics", SceneKit.Add<GoogleAnalyticsV4>(analytics));
        // The debug controller gets the analytics object, the purchaser and the rewarded-video
        // component built above.
        Comp<DebugModeController>(SceneKit.Go("DebugModeController", root), "m_analyticsObject", analytics,
            "m_purchaser", purchaser, "m_rewardedVideoObject", video);
        // MainController is the last controller created.
        Ctl<MainController>(root);
    }

    // ---- helpers ----

    private static RectTransform Ui(string name, Transform parent, bool active = true)
    {
        // Returns the RectTransform, not the GameObject, so callers can set anchors directly.
        return SceneKit.Go(name, parent, active).AddComponent<RectTransform>();
    }

    private static T Comp<T>(GameObject go, params object[] fields) where T : Component
    {
        T component = go.AddComponent<T>();
        // The pairs must come in even count with string names. An odd count throws at fields[i +
        // 1], and a non-string name throws on the cast. For example, ("m_isMenu", true) sets one
        // field.
        for (int i = 0; i < fields.Length; i += 2)
        {
            SceneKit.Set(component, (string)fields[i], fields[i + 1]);
        }
        return component;
    }

    private static T Ctl<T>(Transform root) where T : Component
    {
        // Each controller gets its own child object, named after its type.
        return SceneKit.Add<T>(SceneKit.Go(typeof(T).Name, root));
    }

    private static Button Btn(string name, Transform parent, UnityAction onClick, string key)
    {
        Button button = SceneKit.Button(name, parent, onClick);
        // Every button built here gets a localised "Text" label.
        SceneKit.Label("Text", button.transform, key);
        return button;
    }

    /// <summary>
    /// A navigation button, which also plays the click sound.
    /// </summary>
    private static Button Nav(string name, Transform parent, UnityAction onClick, string key)
    {
        Button button = Btn(name, parent, onClick, key);
        // This listener runs after onClick's own action and reads s_audio at click time.
        button.onClick.AddListener(() => s_audio.PlayClickSound());
        return button;
    }

    private static Toggle Switch(string name, Transform parent, UnityAction<bool> onChange, string key)
    {
        GameObject go = SceneKit.Image(name, parent).gameObject;
        Toggle toggle = SceneKit.Add<Toggle>(go);
        toggle.onValueChanged.AddListener(onChange);
        SceneKit.Label("Text", go.transform, key);
        // The check-mark text is the toggle's graphic, which Unity's Toggle shows or hides
        // according to its state.
        toggle.graphic = SceneKit.Text("Check", go.transform, "✓");
        return toggle;
    }
}
