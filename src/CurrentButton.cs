/// <summary>
/// Indexes the button sprites of UpgradeBottomBarView.
/// </summary>
public enum CurrentButton {
    Empty,
    Filled
}
