/*
 * Moves one pooled scenery object left each frame at the speed set by SetObject. Once its local x
 * drops below the destroy point, it moves the object back under its pool and deactivates it, so
 * the spawner can reuse it.
 */
using UnityEngine;

public class EnvironmentObjectControl : MonoBehaviour
{
    Transform m_transform;
    float m_speed;
    Transform m_parentPool;
    float m_destroyPoint;

    void Awake()
    {
        m_transform = gameObject.GetComponent<Transform>();
    }

    private void Update()
    {
        m_transform.Translate(Vector3.left * Time.deltaTime * m_speed);

        // Before SetObject runs the speed is zero and the object stays still.
        if (m_transform.localPosition.x < m_destroyPoint)
        {
            DestroyObject();
        }
    }

    public void SetObject(float speed,Transform parentPool, float destroyPoint)
    {
        m_speed = speed;
        m_parentPool = parentPool;
        m_destroyPoint = destroyPoint;
    }

    private void DestroyObject()
    {
        m_transform.parent = m_parentPool;
        gameObject.SetActive(false);
    }
}
