/// <summary>
/// Three price kinds, Upgrade, Purchase and Customize, numbered 0 to 2.
/// </summary>
public enum PriceType {
    Upgrade,
    Purchase,
    Customize
}
