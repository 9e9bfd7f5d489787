/// <summary>
/// Three race kinds, Career, Tutorial and Single, numbered 0 to 2.
/// </summary>
public enum RaceType {
    Career,
    Tutorial,
    Single
}
