/// <summary>
/// Three water layers, Lower, Middle and Upper, numbered 0 to 2.
/// </summary>
public enum TypeOfWaterLayer {
    Lower, 
    Middle, 
    Upper
}
