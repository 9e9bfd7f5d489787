using UnityEngine;
/// <summary>
/// One entry for map generation: which object type goes on which water layer, and how likely it is
/// to be picked.
/// </summary>
[System.Serializable]
public class EnvironmentObjects 
{
    public TypeOfEnvironmentOject typeOfEnvironmentObject;
    public TypeOfWaterLayer typeOfLayer;
    /// <summary>
    /// Relative weight from 0 to 1, compared against the other entries' weights.
    /// </summary>
    [Range(0, 1)]
    public float weight;    // Шанс выпадения элемента относительно других
}
