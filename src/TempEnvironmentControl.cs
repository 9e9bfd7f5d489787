/*
 * On start, walks the configured environment objects. Each prefab is rolled against its show
 * chance, instantiated from Resources under this transform, and has its animator speed scaled.
 * Each non-prefab entry is loaded as a sprite into the child TestFirstPlanObjectsControl's pool.
 */
using UnityEngine;

public class TempEnvironmentControl : MonoBehaviour
{
    [SerializeField]
    private EnvironmentObject[] m_environmentObjects;

    private TestFirstPlanObjectsControl m_firstPlanObject;

    // Use this for initialization
    void Start()
    {
        m_firstPlanObject = GetComponentInChildren<TestFirstPlanObjectsControl>();
        foreach (var envItem in m_environmentObjects)
        {
            if (envItem.isPrefab)
            {
                // The range includes both ends: a chance of 1 always passes, and a chance of 0
                // still passes on a roll of exactly 0.
                if (Random.Range(0f, 1f) <= envItem.chanceToShow)
                {
                    GameObject objectToFly = Instantiate(Resources.Load("EnvironmentBackFront/" + envItem.name) as GameObject);
                    objectToFly.GetComponent<Animator>().speed *= envItem.speed;
                    objectToFly.transform.SetParent(transform);
                }
            }
            else
            {
                // Sprites is created in the child's Awake, which Unity runs before this Start.
                m_firstPlanObject.Sprites.Add(Resources.Load<Sprite>("EnvironmentBackFront/" + envItem.name));
            }
        }
    }
}
