/*
 * Builds the map screen under the UI root and hands it to MapView. It makes seven map parts, then
 * for each of the fifteen zones a single-race button, a resource panel, an in-progress upgrade
 * panel, a career slot and a cloud. It also adds the career icon, the reputation text and a back
 * button. The per-zone arrays are filled in one loop, so index i in each of them is zone i. Zone
 * buttons capture their zone number and pass it to MapController when clicked. The flying icon
 * goes under s_prefabs instead of the map, and the race and zone-upgrade previews are built last,
 * under the map panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Menu scene's map: seven map parts, one slot per zone (single race, resources, upgrade in progress),
/// the career icon and its positions, the clouds, and the race and zone-upgrade previews.
/// </summary>
public static partial class MenuScene
{
    /// <summary>
    /// ZONES sets both the loop count and the length of the four arrays MapView receives; the hints
    /// need at least Zone0.
    /// </summary>
    private const int ZONES = 15;

    private static void Map(Transform ui)
    {
        Transform map = Ui("Map", ui);
        Transform panel = Ui("Panel", map, false);
        RectTransform content = Ui("Content", panel);
        Transform parts = Ui("Parts", content);
        // The seven parts are empty containers, counted on their own and not tied to ZONES.
        for (int i = 0; i < 7; i++)
        {
            Ui("Part" + i, parts);
        }
        Transform zones = Ui("Zones", content);
        Transform positions = Ui("CareerPositions", content);
        Transform clouds = Ui("Clouds", content);
        Transform[] singles = new Transform[ZONES], resources = new Transform[ZONES], upgrades = new Transform[ZONES], slots = new Transform[ZONES];
        for (int i = 0; i < ZONES; i++)
        {
            // Zone fills the three arrays through out parameters. i is passed by value and
            // captured there as number, so each zone's buttons keep their own index; zone 4's
            // Income button, for example, calls CollectCurrencyByNumberOfZone(4).
            Zone(Ui("Zone" + i, zones), i, out singles[i], out resources[i], out upgrades[i]);
            slots[i] = Ui("Career" + i, positions);
            SceneKit.Image("Cloud" + i, clouds);
        }
        Button career = SceneKit.Button("CareerIcon", content, () => MapController.Instance.ShowCareerRacePreview());
        SceneKit.Image("Frame", career.transform);
        SceneKit.Image("Image", Ui("Face", career.transform));
        Text reputation = SceneKit.Text("Value", Ui("Reputation", panel));
        // The back button starts switched off, and clicking it calls SetActiveMap(false).
        Button back = Btn("BackButton", map, () => MapController.Instance.SetActiveMap(false), "menu_back");
        back.gameObject.SetActive(false);
        // The flying icon already has its FlyingIconController when MapView receives it as
        // m_flyingIconPrefab.
        GameObject icon = SceneKit.Image("FlyingIcon", s_prefabs).gameObject;
        SceneKit.Add<FlyingIconController>(icon);
        // ui.Find("Top/Soft") gives null rather than throwing if Top is not built yet, so
        // m_targetOfCurrencyResult depends on the top bar being built before Map.
        Comp<MapView>(map.gameObject, "m_ui", map, "m_targetOfCurrencyResult", ui.Find("Top/Soft"), "m_flyingIconPrefab", icon,
            "m_mapPanel", panel.gameObject, "m_backButton", back.gameObject, "m_singleRaces", singles,
            "m_careerRacesPositions", slots, "m_resources", resources, "m_clouds", clouds, "m_zonesUpgrade", upgrades,
            "m_content", content, "m_reputationValue", reputation, "m_careerIcon", career.GetComponent<RectTransform>());
        // The previews sit under Map/Panel, so Map/Panel/Preview/Single/RaceButton and
        // Map/Panel/Preview/Career/RaceButton exist for the hints to find.
        Previews(panel);
    }

    /// <summary>
    /// Children in the order MapView reads them by index.
    /// </summary>
    private static void Zone(Transform zone, int number, out Transform single, out Transform resource, out Transform upgrade)
    {
        // The single-race button starts switched off, with Progress, Icon and Bar as children in
        // that order.
        single = SceneKit.Button("SingleRace", zone, () => MapController.Instance.ShowSingleRacePreview(number)).transform;
        single.gameObject.SetActive(false);
        SceneKit.Text("Value", Ui("Progress", single));
        SceneKit.Image("Icon", single);
        SceneKit.Image("Fill", Ui("Back", Ui("Bar", single)));

        resource = Ui("Resource", zone, false);
        Transform income = SceneKit.Button("Income", resource, () => MapController.Instance.CollectCurrencyByNumberOfZone(number)).transform;
        Transform produced = Ui("Panel", income);
        // Add0 and Add1 both carry an Animator, but only Add1 gets an icon and a text.
        SceneKit.Add<Animator>(Ui("Add0", produced).gameObject);
        Transform add = Ui("Add1", produced);
        SceneKit.Add<Animator>(add.gameObject);
        SceneKit.Image("Icon", add);
        SceneKit.Text("Text", add);
        Transform timer = Ui("Timer", produced);
        SceneKit.Image("Bar", timer);
        SceneKit.Text("Text", timer);
        Transform storage = Ui("Storage", produced);
        SceneKit.Image("Bar", storage);
        SceneKit.Add<AnimatedNumberText>(SceneKit.Text("Text", Ui("Value", storage)).gameObject);
        SceneKit.Add<Animator>(SceneKit.Image("Icon", income).gameObject);
        // Level is also the second step target of the MapZone hint (Zone0/Resource/Level).
        Transform level = Btn("Level", resource, () => MapController.Instance.ShowUpgradePreview(number), "menu_upgrade").transform;
        SceneKit.Image("Icon", level);
        SceneKit.Text("Value", Ui("Badge", level));

        upgrade = Ui("Upgrading", zone, false);
        SceneKit.Text("Timer", upgrade);
        // The finish button's price text is its child; finishing calls UpgradeZoneFinishByHard,
        // and CompleteButton calls UpgradeZoneComplete for the same zone.
        SceneKit.Text("Price", SceneKit.Button("FinishButton", upgrade, () => MapController.Instance.UpgradeZoneFinishByHard(number)).transform);
        Btn("CompleteButton", upgrade, () => MapController.Instance.UpgradeZoneComplete(number), "menu_collect");
    }

    private static void Previews(Transform panel)
    {
        Transform preview = Ui("Preview", panel);
        Transform single = Ui("Single", preview, false);
        SceneKit.Label("Title", single, "menu_single");
        Text progress = SceneKit.Text("Progress", single);
        Text singleReputation = SceneKit.Text("Reputation", single);
        Image bar = SceneKit.Image("Bar", single);
        // The single and career previews both start a race through PrepareForRace; which race is
        // left to LoadOfGame.
        Btn("RaceButton", single, () => LoadOfGame.Instance.PrepareForRace(), "menu_race");
        Btn("CloseButton", single, () => MapController.Instance.CloseRacePreview(), "menu_close");

        Transform career = Ui("Career", preview, false);
        SceneKit.Label("Title", career, "menu_career");
        Text careerReputation = SceneKit.Text("Reputation", career);
        Text careerSoft = SceneKit.Text("Soft", career);
        Transform faces = Ui("Faces", career);
        for (int i = 0; i < 3; i++)
        {
            Transform face = Ui("Enemy" + i, faces);
            SceneKit.Image("Frame", face);
            SceneKit.Image("Image", Ui("Face", face));
            Transform rank = Ui("Rank", face);
            SceneKit.Image("Rank0", rank);
            // Each of the three enemy faces starts with Rank0 shown and Rank1 switched off.
            SceneKit.Image("Rank1", rank).gameObject.SetActive(false);
        }
        Btn("RaceButton", career, () => LoadOfGame.Instance.PrepareForRace(), "menu_race");
        Btn("CloseButton", career, () => MapController.Instance.CloseRacePreview(), "menu_close");
        // PreviewRace gets the Faces container and not the individual faces.
        Comp<PreviewRace>(preview.gameObject, "m_singleRacePanel", single.gameObject, "m_singleRaceProgress", progress,
            "m_singleReputationReward", singleReputation, "m_singleProgressBar", bar, "m_careerRacePanel", career.gameObject,
            "m_careerReputationReward", careerReputation, "m_careerSoftReward", careerSoft, "m_enemyFaces", faces);

        Transform zone = Ui("UpgradeZone", panel);
        Transform upgrade = Ui("Panel", zone, false);
        SceneKit.Label("Title", upgrade, "menu_upgrade");
        Button start = SceneKit.Button("UpgradeButton", upgrade, () => MapController.Instance.CloseUpgradePreview());
        Btn("CloseButton", upgrade, () => MapController.Instance.CloseUpgradePreview(), "menu_close");
        // start goes in both as m_upgradeBtn and as m_priceBtn, and its child text is m_priceText.
        Comp<UpgradeZoneView>(zone.gameObject, "m_upgradePreview", upgrade.gameObject,
            "m_currentLevel", SceneKit.Text("CurrentLevel", upgrade), "m_nextLevel", SceneKit.Text("NextLevel", upgrade),
            "m_currentCapacity", SceneKit.Text("CurrentCapacity", upgrade), "m_nextCapacity", SceneKit.Text("NextCapacity", upgrade),
            "m_currentProducedTime", SceneKit.Text("CurrentTime", upgrade), "m_nextProducedTime", SceneKit.Text("NextTime", upgrade),
            "m_upgradeBtn", start, "m_priceText", SceneKit.Text("Price", start.transform), "m_priceBtn", start);
    }
}
