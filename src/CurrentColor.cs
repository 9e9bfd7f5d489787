/// <summary>
/// Indexes the colour arrays of SpecsView and UpgradeBottomBarView.
/// </summary>
public enum CurrentColor {
    White,
    Green,
    WithoutColor
}
