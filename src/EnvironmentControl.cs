/*
 * Swaps the decoration sprite on one of the two tiles of the upper water layer; calls for other
 * layers return at once. It picks the tile with the larger local x, taking index 1 on a tie. It
 * loads a sprite from Resources named after a randomly chosen environment object type.
 */
using UnityEngine;

public class EnvironmentControl : MonoBehaviour
{
    [SerializeField]
    private EnvironmentObjects[] m_objects;
    [SerializeField]
    private Transform m_waterLayers;
    private static EnvironmentControl m_instance;

    public static EnvironmentControl Instance
    {
        get
        {
            return m_instance;
        }
    }

    private void Awake()
    {
        if (m_instance != null)
        {
            Debug.LogError("Dublication of Singleton");
            Destroy(gameObject);
            return;
        }

        m_instance = this;
    }

    public void ChangeTile(TypeOfWaterLayer type)
    {
        if (type != TypeOfWaterLayer.Upper)
            return;

        Transform notActiveTile = GetNotActiveTile(type);
        // Each tile's first child must carry the SpriteRenderer to replace.
        notActiveTile.GetChild(0).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("EnvironmentObjects/" + GetNameObject());
    }

    private string GetNameObject()
    {
        EnvironmentObjects obj = m_objects[Random.Range(0, m_objects.Length)];
        return obj.typeOfEnvironmentObject.ToString();
    }

    private Transform GetNotActiveTile(TypeOfWaterLayer type)
    {
        int indexOfTile = 1;
        if (GetPositionTileByNumber(type, 0) > GetPositionTileByNumber(type, 1))
        {
            indexOfTile = 0;
        }

        // The layer enum's integer selects the child of m_waterLayers, so the children must follow
        // the enum order and hold two tiles each.
        return m_waterLayers.GetChild((int)type).GetChild(indexOfTile);
    }

    private float GetPositionTileByNumber(TypeOfWaterLayer type, int numberOfTile)
    {
        return m_waterLayers.GetChild((int)type).GetChild(numberOfTile).localPosition.x;
    }
}
