/*
 * Scrolls parallax scenery on three layers. It takes objects from per-layer pool transforms,
 * places them at the layer's spawn point and hands them to EnvironmentObjectControl, which moves
 * them left and later returns them to the pool. Start places one far-layer object at a random x
 * between its spawn and destroy points. StartSpawningAllObjects then launches one coroutine chain
 * per layer. m_objects is indexed by the layer enum, so its entries must be ordered Near, Middle,
 * Far.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class EnvironmentControlNew : MonoBehaviour
{
    public enum EnvironmentLayer
    {
        Near = 0,
        Middle = 1,
        Far = 2
    }
    
    [System.Serializable]
    public struct EnvironmentObjects
    {
        public EnvironmentLayer Layer;
        public Transform Pool;
        public Transform SpawnPosition;
        /// <summary>
        /// Two entries, the minimum and maximum seconds to wait before each spawn.
        /// </summary>
        public float[] SpawnTime;
        public float StartSpeed;
        public Transform DestroyPosition;

        private EnvironmentObjects(EnvironmentLayer layer, Transform pool, Transform spawnPosition, float[] spawnTime, float startSpeed, Transform destroyPosition)
        {
            Layer = layer;
            Pool = pool;
            SpawnPosition = spawnPosition;
            SpawnTime = spawnTime;
            StartSpeed = startSpeed;
            DestroyPosition = destroyPosition;
        }
    }
        
    [SerializeField]
    private Transform m_environmentObjectsParent;
    [SerializeField]
    private EnvironmentObjects[] m_objects;
    private static EnvironmentControlNew m_instance;
    private const int NEAR_LAYER_INDEX = (int)EnvironmentLayer.Near;
    private const int MIDDLE_LAYER_INDEX = (int)EnvironmentLayer.Middle;
    private const int FAR_LAYER_INDEX = (int)EnvironmentLayer.Far;
    /// <summary>
    /// Only the near layer adds this share of the player's current speed.
    /// </summary>
    private const float PLAYER_SPEED_COEFF = 0.25f;

    public static EnvironmentControlNew Instance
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

    private void Start()
    {
        EnvironmentObjects farLayerObject = m_objects[FAR_LAYER_INDEX];
        SpawnObject( farLayerObject, Random.Range( farLayerObject.SpawnPosition.localPosition.x, farLayerObject.DestroyPosition.localPosition.x ) );
    }

    public void StartSpawningAllObjects()
    {
        // Started by name, so StopCoroutine with the same string can halt these chains.
        StartCoroutine("SpawnObjectCoroutine", m_objects[(int)EnvironmentLayer.Near]);
        StartCoroutine("SpawnObjectCoroutine", m_objects[(int)EnvironmentLayer.Middle]);
        StartCoroutine("SpawnObjectCoroutine", m_objects[(int)EnvironmentLayer.Far]);
    }

    private IEnumerator SpawnObjectCoroutine(EnvironmentObjects obj)
    {
        float spawnTime = Random.Range(obj.SpawnTime[0], obj.SpawnTime[1]);
        yield return new WaitForSeconds(spawnTime);

        // When the pool is empty, the check runs every 2 seconds until some object has returned to
        // it.
        while (obj.Pool.childCount == 0)
        {
            yield return new WaitForSeconds(2);
        }
        SpawnObject(obj, obj.SpawnPosition.localPosition.x);

        // Each run starts a fresh coroutine for the same layer, so every layer keeps spawning for
        // as long as this component runs.
        StartCoroutine("SpawnObjectCoroutine", obj);
    }

    private void SpawnObject(EnvironmentObjects obj, float startPos = 0)
    {
        // Needs a non-empty pool; the coroutine waits for that, but the call from Start does not.
        int randomChildIndex = Random.Range(0, obj.Pool.childCount);
        Transform spawnObj = obj.Pool.GetChild(randomChildIndex);

        // Reparenting takes the object out of the pool, so the pool's childCount drops until the
        // object is sent back.
        spawnObj.parent = m_environmentObjectsParent;
        // x comes from startPos; y and z are the layer's spawn position.
        spawnObj.localPosition = new Vector3(startPos, obj.SpawnPosition.localPosition.y, obj.SpawnPosition.localPosition.z);
        spawnObj.gameObject.SetActive(true);

        float speed;
        // Example: a near layer with start speed 2 and player speed 40 moves at 2 + 40 * 0.25 =
        // 12.
        speed = (int)obj.Layer == NEAR_LAYER_INDEX ? obj.StartSpeed + (GameControl.Instance.PlayerYacht.SpeedCurrent * PLAYER_SPEED_COEFF) : obj.StartSpeed;

        // The destroy point is passed in the parent's local space, as the object compares its local x
        // with it.
        spawnObj.GetComponent<EnvironmentObjectControl>().SetObject( speed, obj.Pool, m_environmentObjectsParent.InverseTransformPoint(obj.DestroyPosition.position).x );

    }
}
