/*
 * Moves one water object across the screen at a time. Launch activates the child of m_parent
 * chosen by the type's integer, and Update slides the whole parent left. Once x reaches -25 it
 * hides that child and puts the parent back at its starting x. Speed is fixed at launch from
 * GameControl's environment speed percentage.
 */
using UnityEngine;

public class WaterObjects : MonoBehaviour
{
    [SerializeField]
    private Transform m_parent;
    private float m_speedOfObjects;
    private float m_startPosition;
    private TypeOfWaterObjects m_currentType;
    private const float POSITION_OF_HIDE = -25;
    private static WaterObjects m_instance;
    private bool m_isMove;
    private const float MIN_SPEED = 15;
    private const float MAX_SPEED = 35;
    private float m_onePercentOfSpeed;

    public static WaterObjects Instance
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
        // The starting x is taken once and reused for every later reset.
        m_startPosition = m_parent.position.x;
        m_onePercentOfSpeed = (MAX_SPEED - MIN_SPEED) / 100f;
    }

    private void Update()
    {
        if (m_isMove)
        {
            MoveOfWaterObjectOnScreen();
        }
    }

    public void Launch(TypeOfWaterObjects type)
    {
        m_currentType = type;
        SetActiveObject(true);
        m_isMove = true;
        // Example: at 50 percent the speed is 15 + 0.2 * 50 = 25 units per second, from 15 at 0
        // percent up to 35 at 100.
        m_speedOfObjects = MIN_SPEED + (m_onePercentOfSpeed * GameControl.Instance.EnvironmentSpeedInPercentages);
    }

    private void SetActiveObject(bool active)
    {
        m_parent.GetChild((int)m_currentType).gameObject.SetActive(active);
    }

    private void MoveOfWaterObjectOnScreen()
    {
        // Each move also forces z to 0.
        m_parent.position = new Vector3(m_parent.position.x - m_speedOfObjects * Time.deltaTime, m_parent.position.y, 0);

        if (m_parent.position.x <= POSITION_OF_HIDE)
        {
            SetActiveObject(false);
            ResetPositionOfWaterObjectSprite();
        }
    }

    private void ResetPositionOfWaterObjectSprite()
    {
        m_parent.position = new Vector3(m_startPosition, m_parent.position.y, m_parent.position.z);
        // Clearing the flag stops Update from moving the parent until the next Launch.
        m_isMove = false;
    }
}
