/*
 * Serializable enum of six screen types, numbered 0 to 5 by default.
 */
using System;

[Serializable]
public enum ScreenType{
    Main,
    Upgrade,
    Map,
    Yachts,
    Fuel,
    InAppPurchases
}
