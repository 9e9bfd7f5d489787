/// <summary>
/// Five environment object types, numbered 0 to 4 by default.
/// </summary>
public enum TypeOfEnvironmentOject {
    AirBalloon, 
    LightHouse, 
    Liner, 
    Sailboat_1, 
    Sailboat_2
}
