/*
 * Builds the Menu scene's pop-ups under the given UI root: the career dialog, the warning and rate
 * dialogs, the in-app store and the hint layer. Each builder creates its objects and wires button
 * clicks to controller singletons, which are looked up only when a button is clicked. It then
 * attaches the view component and hands over the widgets paired with field names. The store's buy
 * buttons go through Buy, which picks the purchase kind from the tab index. Hints is the
 * exception: it finds objects that were already built by path under the root, so those objects
 * must exist before it runs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Menu scene's pop-ups: career/story dialog, warnings, rate prompt, the in-app store and the tutorial hints.
/// </summary>
public static partial class MenuScene
{
    private static void Dialogs(Transform ui)
    {
        Transform dialog = Ui("Dialog", ui);
        Transform panel = Ui("Panel", dialog, false);
        Image enemy = SceneKit.Image("Enemy", panel);
        Text enemyName = SceneKit.Text("Name", panel);
        Text text = SceneKit.Text("Text", panel);
        // Both actions go into DialogView as plain objects (m_raceButton, m_continueButton) and
        // keep their click wiring from here.
        Button race = Btn("RaceButton", panel, () => LoadOfGame.Instance.StartOfRace(), "menu_race");
        Button next = Btn("ContinueButton", panel, () => CareerController.Instance.CloseCareerDialog(), "menu_continue");
        Comp<DialogView>(dialog.gameObject, "m_dialogPanel", panel.gameObject, "m_enemyImage", enemy, "m_dialogText", text,
            "m_raceButton", race.gameObject, "m_continueButton", next.gameObject, "m_enemyName", enemyName);

        Transform warning = Ui("Warning", ui);
        // panel is reused for each dialog's own panel; each Comp call reads it before the next
        // reassignment, so every view gets the panel of its own dialog.
        panel = Ui("Panel", warning, false);
        Text title = SceneKit.Text("Title", panel);
        Text description = SceneKit.Text("Description", panel);
        Transform buttons = Ui("Buttons", panel);
        WarningView view = Comp<WarningView>(warning.gameObject, "m_warningDialogPanel", panel.gameObject, "m_warningText", title,
            "m_warningDescription", description, "m_buttons", buttons);
        // view.Close is bound to this WarningView instance, and the chained listener is added
        // after whatever Btn registered. Every warning button therefore both closes the warning
        // and opens its target.
        Btn("Shop", buttons, view.Close, "menu_shop").onClick.AddListener(() => ScreenController.Instance.LaunchOpenScreenByIndex(2));
        Btn("Upgrade", buttons, view.Close, "menu_upgrade").onClick.AddListener(() => ScreenController.Instance.LaunchOpenScreenByIndex(1));
        Btn("Refill", buttons, view.Close, "menu_refill").onClick.AddListener(() => EnergyController.Instance.OpenEnergyPanel());
        Btn("Store", buttons, view.Close, "menu_store").onClick.AddListener(() => s_store.OpenShopOfPurchases());
        // The button named Race closes the race preview, not the warning's own panel; the warning
        // itself closes through view.Close like its siblings.
        Btn("Race", buttons, view.Close, "menu_ok").onClick.AddListener(() => MapController.Instance.CloseRacePreview());
        Btn("CloseButton", panel, view.Close, "menu_close");

        Transform rate = Ui("RateApp", ui);
        panel = Ui("Panel", rate, false);
        SceneKit.Label("Text", panel, "menu_rate_text");
        Btn("RateButton", panel, () => RateAppController.Instance.RateApp(), "menu_rate");
        Btn("LaterButton", panel, () => RateAppController.Instance.CloseRateAppDialog(), "menu_later");
        // RateAppView receives only the panel; the two buttons keep their clicks here, and the
        // text fills itself from its key.
        Comp<RateAppView>(rate.gameObject, "m_rateAppScreen", panel.gameObject);
    }

    /// <summary>
    /// The in-app store: three tabs (soft, hard, bundles) of three packs each.
    /// </summary>
    private static void Store(Transform ui)
    {
        Transform store = Ui("Store", ui);
        Transform panel = Ui("Panel", store, false);
        Transform tabs = Ui("Tabs", panel);
        Transform panels = Ui("Panels", panel);
        // The three tab names drive the loop, and t is the index that OpenTabByNumber and Buy
        // receive: 0 Soft, 1 Hard, 2 Bundle.
        string[] names = { "Soft", "Hard", "Bundle" };
        // amounts has four rows for three tabs: the fourth row collects each bundle's hard amount,
        // while row 2 holds the bundle's soft amount. For t = 2, p = 1, Pack1 gets "Soft" into
        // amounts[2][1] and "Hard" into amounts[3][1].
        Text[][] amounts = { new Text[3], new Text[3], new Text[3], new Text[3] };
        Text[][] prices = { new Text[3], new Text[3], new Text[3] };
        for (int t = 0; t < names.Length; t++)
        {
            // The copy is needed because a C# for loop shares t across iterations. Without it,
            // every tab button and buy button would see t after the loop ends, 3, and Buy would
            // route each one to a bundle.
            int tab = t;
            Btn(names[t], tabs, () => s_store.OpenTabByNumber(tab), "menu_tab_" + names[t].ToLower());
            Transform packs = Ui(names[t], panels, t == 0);
            for (int p = 0; p < 3; p++)
            {
                // Copied for the same reason as tab, so each buy button keeps its own pack index 0
                // to 2.
                int pack = p;
                Transform item = Ui("Pack" + p, packs);
                amounts[t][p] = SceneKit.Text(t == 2 ? "Soft" : "Amount", item);
                if (t == 2)
                {
                    amounts[3][p] = SceneKit.Text("Hard", item);
                }
                Button buy = SceneKit.Button("BuyButton", item, () => Buy(tab, pack));
                // The price text is a child of its buy button, and prices[t][p] lines up with
                // amounts[t][p].
                prices[t][p] = SceneKit.Text("Price", buy.transform);
            }
        }
        Button close = Btn("CloseButton", panel, () => s_store.CloseShopOfPurchases(), "menu_close");
        // The rows map onto the view's fields as follows: amounts 0 and 1 to the soft and hard
        // packs, 2 and 3 to the bundle's soft and hard amounts, and prices row by tab.
        Comp<PurchaseView>(store.gameObject, "m_parentPanel", panel.gameObject, "m_panels", panels, "m_panelOfTabs", tabs,
            "m_tabsSprites", new Sprite[2], "m_softCurrencyInAppTexts", amounts[0], "m_hardCurrencyInAppTexts", amounts[1],
            "m_bundleSoftCurrencyInAppTexts", amounts[2], "m_bundleHardCurrencyInAppTexts", amounts[3],
            "m_softCurrencyInAppPricesText", prices[0], "m_hardCurrencyInAppPricesText", prices[1],
            "m_bundleCurrencyInAppPricesText", prices[2], "m_backButton", close.gameObject);
    }

    /// <summary>
    /// Passes pack through unchanged and picks the call by tab: 0 buys soft currency, 1 hard
    /// currency, and any other value, 2 included, a bundle.
    /// </summary>
    private static void Buy(int tab, int pack)
    {
        if (tab == 0)
        {
            s_store.TryBuySoftCurrency(pack);
        }
        else if (tab == 1)
        {
            s_store.TryBuyHardCurrency(pack);
        }
        else
        {
            s_store.TryBuyCurrencyBundle(pack);
        }
    }

    /// <summary>
    /// The hint layer and the hinted objects of every hint type. A one-step hint closes with the hinted
    /// object's own button; the first step of a two-step hint closes with the close button and shows the next.
    /// </summary>
    private static void Hints(Transform ui)
    {
        Transform hints = Ui("Hints", ui);
        // The background, block panel, pop-up, close button and helper are all built here, and all
        // of them except the background are switched off right after creation.
        GameObject background = Ui("Background", hints, false).gameObject;
        Button block = SceneKit.Button("BlockPanel", hints);
        block.gameObject.SetActive(false);
        Transform popUp = SceneKit.Image("PopUp", hints).transform;
        popUp.gameObject.SetActive(false);
        Text text = SceneKit.Text("Text", popUp);
        Btn("OkButton", popUp, null, "menu_ok");
        Button close = Btn("CloseButton", hints, () => HintController.Instance.CloseHint(), "menu_close");
        close.gameObject.SetActive(false);
        GameObject helper = SceneKit.Image("Helper", hints).gameObject;
        helper.SetActive(false);

        // Every zone hint targets Zone0; with this prefix, "Resource" resolves to
        // Map/Panel/Content/Zones/Zone0/Resource as built by the map builder.
        string zone = "Map/Panel/Content/Zones/Zone0/";
        // Shop, MapZone and Upgrade have a second path and so get two steps; every other entry
        // gets one. HintView receives the entries in this order.
        Hint[] list =
        {
            Hint(ui, HintType.MenuShop, "BottomPanel/Main/ShopButton"),
            Hint(ui, HintType.Shop, "BottomPanel/Shop", "RightPanel/Panel/Shop/Purchase"),
            Hint(ui, HintType.BackButton, "BackButton"),
            Hint(ui, HintType.MenuMap, "BottomPanel/Main/MapButton"),
            Hint(ui, HintType.MapCareer, "Map/Panel/Content/CareerIcon"),
            Hint(ui, HintType.CareerDialog, "Map/Panel/Preview/Career/RaceButton"),
            Hint(ui, HintType.MapZone, zone + "Resource", zone + "Resource/Level"),
            Hint(ui, HintType.MapSingleRace, zone + "SingleRace"),
            Hint(ui, HintType.SingleRaceDialog, "Map/Panel/Preview/Single/RaceButton"),
            Hint(ui, HintType.CollectMoney, zone + "Resource"),
            Hint(ui, HintType.MenuUpgrade, "BottomPanel/Main/UpgradeButton"),
            Hint(ui, HintType.Upgrade, "BottomPanel/Upgrade/Specs", "RightPanel/Panel/Upgrade/Buttons"),
        };
        Comp<HintView>(hints.gameObject, "m_hintPopUp", popUp.gameObject, "m_hintText", text, "m_hintBackground", background,
            "m_closeButton", close.gameObject, "m_blockPanel", block, "m_hintHelper", helper, "m_hints", list);
    }

    /// <summary>
    /// ui.Find gives null for a path that is not built. Step then calls GetComponent on that null
    /// and throws a NullReferenceException, so every object named here must exist first. For
    /// MapZone, step one (close button, then show next) targets Zone0/Resource and step two targets
    /// Zone0/Resource/Level.
    /// </summary>
    private static Hint Hint(Transform ui, HintType type, string path, string next = null)
    {
        HintValues[] values = next == null
            ? new[] { Step(ui.Find(path), true, false) }
            : new[] { Step(ui.Find(path), false, true), Step(ui.Find(next), true, false) };
        return new Hint { type = type, values = values };
    }

    /// <summary>
    /// The same RectTransform serves as both the hint position and the helper position. hideObjects
    /// is an empty array rather than null.
    /// </summary>
    private static HintValues Step(Transform target, bool byHelper, bool next)
    {
        RectTransform place = target.GetComponent<RectTransform>();
        return new HintValues { objectForHint = target.gameObject, hintPosition = place, closeByHelper = byHelper, showNext = next,
            hintHelperPosition = place, hideObjects = new GameObject[0] };
    }
}
