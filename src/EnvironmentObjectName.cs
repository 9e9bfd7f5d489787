/// <summary>
/// Enum of four environment object names, numbered 0 to 3 by default.
/// </summary>
public enum EnvironmentObjectName {
    Palm,
    LightHouse,
    AirBalloon,
    SeaGulls,
}
