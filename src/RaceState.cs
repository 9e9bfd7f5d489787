/// <summary>
/// Four race states, from BeforeStart to Pause, numbered 0 to 3.
/// </summary>
public enum RaceState {
    BeforeStart,
    Race,
    Finish,
    Pause
}
