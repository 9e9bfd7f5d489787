/*
 * Serializable hint setup: a Hint pairs a HintType with HintValues entries holding the target
 * object, positions, display flags and objects to hide.
 */
using UnityEngine;

[System.Serializable]
public struct Hint {
    public HintType type;
    public HintValues[] values;
}

[System.Serializable]
public struct HintValues {
    public GameObject objectForHint;
    public RectTransform hintPosition;
    public bool closeByHelper;
    public bool showNext;
    public RectTransform hintHelperPosition;
    public GameObject[] hideObjects;
}

public enum HintType {
    MenuShop,
    Shop,
    BackButton,
    MenuMap,
    MapCareer,
    CareerDialog,
    MapZone,
    MapSingleRace,
    SingleRaceDialog,
    CollectMoney,
    MenuUpgrade,
    Upgrade,
    /// <summary>
    /// None is set to 100, apart from the other values, which run 0 to 11.
    /// </summary>
    None = 100
}
