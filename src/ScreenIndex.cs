/// <summary>
/// Screen indices set explicitly: Main is 0, Upgrade 1 and Shop 2.
/// </summary>
public enum ScreenIndex {
    Main = 0,
    Upgrade = 1,
    Shop = 2
}
