/*
 * Holds game-wide tuning values: scene names, starting profile values, timer parts, resource path
 * templates, and the price and coefficient tables that other code reads. Constants cannot change,
 * but the static fields that are not const can be reassigned at run time, and any change is seen
 * by every reader.
 */
using System.Collections.Generic;
using UnityEngine;

public class StaticManager {

    public const double SECONDS_FOR_NEW_FUEL = 0;
    public const double MINUTES_FOR_NEW_FUEL = 7;
    public const double HOURS_FOR_NEW_FUEL = 0;

    public const double SECONDS_FOR_NEW_DAILY_RACE = 0;
    public const double MINUTES_FOR_NEW_DAILY_RACE = 0;
    public const double HOURS_FOR_NEW_DAILY_RACE = 4;

    public const int EXPERIENCE_FOR_FIRST_LEVEL_UP = 1_000;
    public const int START_LEVEL = 1;
    public const int START_EXPERIENCE = 0;
    public const float FIBONACCI_COEFFICIENT = 0.8f;
    public const int STEP_OF_EXPERIENCE = 1_000;

    public const string SCENE_GAME = "Game";
    public const string SCENE_MENU = "Menu";

    public const int DEFAULT_SOFT_CURRENCY_COUNT = 0;
    public const int DEFAULT_HARD_CURRENCY_COUNT = 6;
    public const int DEFAULT_ENERGY_CAPACITY = 10;

    public const int CURRENT_PROFILE_VERSION = 0;
    public static int DEFAULT_YACHT_ID = -1;
    public const string PREFS_BEST_TIME = "BestTime";

    public static int LIMIT_OF_NUMBER_FOR_UPGRADE = 5;

    public static string FILE_NAME_OF_PLAYER_DATA = "playerInfo.dat";
    public static string YACHT_SPRITE_PATH = "NewYachts/";
    /// <summary>
    /// Takes two format arguments, with {0} and {1} filled in order. For example,
    /// LoadingYachtController passes id 4 and style 2 to get "Yachts/4/2", which it then loads
    /// through Resources.Load.
    /// </summary>
    public static string YACHT_SHAPE_PATH = "Yachts/{0}/{1}";
    public static string YACHT_SPRITE_LOCKED = "NewYachts/LockedYacht";

    public const int SINGLE_MODES_COUNT = 3;

    public const int TUTORIAL_YACHT_ID = 10;
    public const int TUTORIAL_PLAYER_STYLE_ID = 2;
    public const int TUTORIAL_ENEMY_STYLE_ID = 0;
    public const int TUTORIAL_REWARD = 5000;

    /// <summary>
    /// These arrays are private, so other code reaches these three-entry arrays only through
    /// pricesOfUpgrade.
    /// </summary>
    private static Price[] pricesE = new Price[] {
        new Price(YachtClass.C, PriceType.Upgrade, 400, 5),
        new Price(YachtClass.C, PriceType.Upgrade, 500, 7),
        new Price(YachtClass.C, PriceType.Upgrade, 200, 2)};

    private static Price[] pricesD = new Price[] {
        new Price(YachtClass.C, PriceType.Upgrade, 2000, 5),
        new Price(YachtClass.C, PriceType.Upgrade, 2500, 7),
        new Price(YachtClass.C, PriceType.Upgrade, 1000, 2)};

    private static Price[] pricesC = new Price[] {
        new Price(YachtClass.C, PriceType.Upgrade, 5000, 5),
        new Price(YachtClass.C, PriceType.Upgrade, 6250, 7),
        new Price(YachtClass.C, PriceType.Upgrade, 2500, 2)};

    private static Price[] pricesB = new Price[] {
        new Price(YachtClass.B, PriceType.Upgrade, 10000, 10),
        new Price(YachtClass.B, PriceType.Upgrade, 12000, 12),
        new Price(YachtClass.B, PriceType.Upgrade, 5000, 8)};

    private static Price[] pricesA = new Price[] {
        new Price(YachtClass.A, PriceType.Upgrade, 16000, 20),
        new Price(YachtClass.A, PriceType.Upgrade, 20000, 30),
        new Price(YachtClass.A, PriceType.Upgrade, 8000, 15)};
    
    /// <summary>
    /// The dictionary stores the same array objects as the private fields, so editing an element
    /// through it changes them too. Using the indexer with a class that is not one of the five keys
    /// throws KeyNotFoundException.
    /// </summary>
    public static Dictionary<YachtClass, Price[]> pricesOfUpgrade = new Dictionary<YachtClass, Price[]>
    {
        { YachtClass.E, pricesE },
        { YachtClass.D, pricesD },
        { YachtClass.C, pricesC },
        { YachtClass.B, pricesB },
        { YachtClass.A, pricesA }
    };

    /// <summary>
    /// Five rows of six values, each row starting at 0. Any index of 5 or more on the first
    /// dimension, or 6 or more on the second, throws IndexOutOfRangeException.
    /// </summary>
    public static float[,] COEFFICIENT_UPGRADE_PRICE_SOFT = new float[,] 
    { 
        {0, 1, 1.5f, 2, 2.5f, 3 },
        { 0, 1, 1.5f, 2, 2.5f, 3 },
        { 0, 1, 1.5f, 2, 2.5f, 3 },
        { 0, 1, 2, 3, 4, 5 },
        { 0, 1, 2, 3, 4, 5 }
    };

    /// <summary>
    /// Eleven values: 0, then 1, then rising from 1.4 to 3 in steps of 0.2.
    /// </summary>
    public static float[] COEFFICIENT_UPGRADE_PRICE_HARD = new float[]
    {
        0, 1, 1.4f, 1.6f, 1.8f, 2, 2.2f, 2.4f, 2.6f, 2.8f, 3,
    };

    /// <summary>
    /// Same five-by-six shape as the soft price table, with each row starting at 0; only the first
    /// two rows differ, and the last three are identical.
    /// </summary>
    public static float[,] COEFFICIENT_UPGRADE = new float[,]
    {
        {0, 2, 6, 10, 14, 18 },
        { 0, 1.5f, 4.5f, 7.5f, 11.5f, 13.5f },
        { 0, 2, 4, 6, 8, 11 },
        { 0, 2, 4, 6, 8, 11 },
        { 0, 2, 4, 6, 8, 11 }
    };

    public static float[] COEFFICIENT_STYLE_UPGRADE = new float[]
    {
        0, 20, 40, 60
    };

    /// <summary>
    /// Three entries, while PRICES_FOR_STYLES below has four, so the two arrays cannot share an
    /// index range.
    /// </summary>
    public static int[] STYLE_PRICES = new int[]
    {
        4, 6, 10
    };

    public static int REFILL_ENERGY_PRICE = 5;

    public static int EXPERIENCE_FOR_WIN_DAILY_RACE = 200;
    public static int EXPERIENCE_FOR_WIN_SINGLE_RACE = 150;

    public static int[] PRICES_FOR_STYLES = new int[]
{
        100, 400, 1000, 2000
};

    public static float CANVAS_SCALER_RESOLUTION = 1920;

    /// <summary>
    /// Fifteen entries that start at 0 and rise by 5 each, reaching 70.
    /// </summary>
    public static int[] NEW_LEVEL_REWARD_HARD_CURRENCY = new int[]
    {
        0, 5, 10, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70
    };

    /// <summary>
    /// Eleven increasing thresholds from 0 to 500_000.
    /// </summary>
    public static int[] LEVEL_EXPERIENCE = new int[]
    {
        0, 500, 5000, 25_000, 50_000, 100_000, 150_000, 200_000, 250_000, 300_000, 500_000
    };



    /// <summary>
    /// Every member is const or static, so instances of this class carry no state of their own.
    /// </summary>
    public StaticManager() {

    }
}
