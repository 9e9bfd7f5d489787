using UnityEngine;
/// <summary>
/// Тип окружения
/// </summary>
public enum TypeOfEnvironmentOject
{
     Mountain,       // Гора
     Hill,           // Холм
     GroundElement,  // Декор на поверхности
     Coral           // Подводный декор
}

/// <summary>
/// Тип слоя с водой
/// </summary>
public enum TypeOfWaterLayer
{
    Top,            // Верхний (над поверхностью)
    Middle,         // Средний (на поверхности)
    Bottom          // Нижний (под поверхностью)
}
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
