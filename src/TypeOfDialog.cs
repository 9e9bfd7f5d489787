/// <summary>
/// Four dialog types, BeforeRace through BeforeWinRace, numbered 0 to 3.
/// </summary>
public enum TypeOfDialog  {
    BeforeRace, 
    AfterWinRace, 
    AfterLoseRace,
    BeforeWinRace
}
