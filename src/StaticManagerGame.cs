/*
 * Shared race tuning values and the conversions between km/h and m/s.
 */
using UnityEngine;

public static class StaticManagerGame
{
    public const float SPEED_MIN_OF_YACHT = 20;
    public const float DISTANCE_OF_RACE = 500;
    public const float SPEED_MAX = 180;
    public const float MIN_TIME_TO_SPAWN_OF_WAVE = 5;
    public const float MAX_TIME_TO_SPAWN_OF_WAVE = 8;
    public const float MAX_COEFF_FOR_INCREASING_ACCELERATION = 5;
    public const float MIN_COEFF_FOR_INCREASING_ACCELERATION = 3;
    public const int REWARD_WAVE_GOOD = 50;
    public const int REWARD_WAVE_AWESOME = 100;
    public const float PUMP_JET_DURATION = 2.5f;
    public const float STARTING_GAME_RESULT_COEFFICIENT = 1;
    public const float WAVE_PART_RESULT_COEFFICIENT = 1;
    public const float CATCHER_ACCELERATION_COEFFICIENT_MULTIPLIER = 2.5f;
    public const float BRAKER_ACCELERATION_COEFFICIENT_MULTIPLIER = 0.3f;
    public const float STOP_CATCHING_ACCELERATION_COEFFICIENT_MULTIPLIER = 0.3f;
    /// <summary>
    /// These arrays are static fields rather than constants, so any caller can change their
    /// contents at runtime.
    /// </summary>
    public static int[] REWARD_START = new int[]{140, 75, 50, 0};
    public static float[] NOTIFICATION_STEP_ACCELERATION_COEFFICIENT_MULTIPLIER = new float[] { 0.5f, 0.4f, 0.2f, 0.2f, 0.0f };
    public static float GetSpeedConvertedToMetersPerSecond(float speedInKilometersPerHour)
    {
        // Example: 180 km/h * 1000 / 3600 = 50 m/s.
        return speedInKilometersPerHour * 1000f / 3600f;
    }

    public static float GetSpeedConvertedToKilometersPerHour(float speedInMetersPerSecond)
    {
        // The inverse: 50 m/s / 1000 * 3600 = 180 km/h.
        return speedInMetersPerSecond / 1000f * 3600f;
    }
}
