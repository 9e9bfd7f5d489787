/*
 * Debug panel that simulates a whole race for the current maximum speed and acceleration and plots
 * the curves into WMG graph series. The refresh button runs two simulations on separate
 * YachtControl instances, after clearing every series: in one, every wave part is judged Awesome,
 * and in the other every part is Late. A dropdown selects a yacht through ChangeDataByYachtId,
 * which loads that yacht's two start values into the fields and sliders. The save button writes
 * the fields back into the same loaded ListOfYachts entry.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DebugTest : MonoBehaviour
{
	[SerializeField]
	private GameObject m_speedGraph;

	[SerializeField]
	private GameObject m_accelerationGraph;

	[SerializeField]
	private WMG_Series m_graphOfSuccessSpeed;

	[SerializeField]
	private WMG_Series m_graphOfFailedSpeed;

	[SerializeField]
	private WMG_Series m_graphOfWaves;

	[SerializeField]
	private WMG_Series m_graphOfSuccessAcceleration;

	[SerializeField]
	private WMG_Series m_graphOfFailedAcceleration;

	[SerializeField]
	private Button m_refreshBtn;

	[SerializeField]
	private Button m_saveBtn;

	[SerializeField]
	private Slider[] m_sliders;

	private static DebugTest m_instance;

	private float m_maxSpeed;

	private float m_maxAcceleration;

	/// <summary>
	/// Race length the simulation runs to. It starts at the game's race distance and can be
	/// replaced through Distance.
	/// </summary>
	private float m_distance = StaticManagerGame.DISTANCE_OF_RACE;

	private int m_numberOfWaves;

	/// <summary>
	/// Countdown of waves still to trigger in the run being simulated, refilled from
	/// m_numberOfWaves at the start of each run.
	/// </summary>
	private int m_currentNumberOfWaves;

	private ListOfYachts m_yachts;

	private int m_yachtCurrentId;

	public static DebugTest Instance
	{
		get
		{
			return m_instance;
		}
	}

	public float Distance
	{
		set
		{
			m_distance = value;
		}
	}

	public float MaxSpeed
	{
		set
		{
			m_maxSpeed = value;
		}
	}

	public float MaxAcceleration
	{
		set
		{
			m_maxAcceleration = value;
		}
	}

	public int NumberOfWaves
	{
		set
		{
			m_numberOfWaves = value;
		}
	}

	private void Awake()
	{
		if (m_instance != null)
		{
			Debug.LogError("Dublication of Singleton");
			Object.Destroy(base.gameObject);
		}
		else
		{
			m_instance = this;
		}
		m_refreshBtn.onClick.AddListener(delegate
		{
			RaceCalculate();
		});
		m_saveBtn.onClick.AddListener(delegate
		{
			SaveDataOfYachtById();
		});
		m_yachts = Resources.Load("Data/ListOfYachts") as ListOfYachts;
	}

	/// <summary>
	/// Index 0 of startValuesOfSpecifications is read as maximum speed and index 1 as maximum
	/// acceleration. m_sliders needs at least two entries, and yachtId must be a valid itemList
	/// index. The id is kept so SaveDataOfYachtById writes to the same yacht.
	/// </summary>
	public void ChangeDataByYachtId(int yachtId)
	{
		m_maxSpeed = m_yachts.itemList[yachtId].startValuesOfSpecifications[0];
		m_sliders[0].value = m_maxSpeed;
		m_maxAcceleration = m_yachts.itemList[yachtId].startValuesOfSpecifications[1];
		m_sliders[1].value = m_maxAcceleration;
		m_yachtCurrentId = yachtId;
	}

	public void SwitchGraph()
	{
		if (m_speedGraph.activeSelf)
		{
			m_accelerationGraph.SetActive(true);
			m_speedGraph.SetActive(false);
		}
		else
		{
			m_accelerationGraph.SetActive(false);
			m_speedGraph.SetActive(true);
		}
	}

	private void SaveDataOfYachtById()
	{
		m_yachts.itemList[m_yachtCurrentId].startValuesOfSpecifications[0] = m_maxSpeed;
		m_yachts.itemList[m_yachtCurrentId].startValuesOfSpecifications[1] = m_maxAcceleration;
	}

	private void RaceCalculate()
	{
		YachtControl yachtControl = new YachtControl(m_maxSpeed, m_maxAcceleration, 3f, true);
		YachtControl yachtControl2 = new YachtControl(m_maxSpeed, m_maxAcceleration, 3f, true);
		// Clearing first keeps repeated refreshes from appending to the previous run's points.
		InitData();
		SetGraphOfSpeed(yachtControl, m_graphOfSuccessSpeed, m_graphOfSuccessAcceleration, true);
		SetGraphOfSpeed(yachtControl2, m_graphOfFailedSpeed, m_graphOfFailedAcceleration, false);
	}

	private void SetGraphOfSpeed(YachtControl yacht, WMG_Series graphSpeed, WMG_Series graphAcceleration, bool isRightPassedWaves)
	{
		// Reset for each run so the second simulation gets the same number of waves as the first.
		m_currentNumberOfWaves = m_numberOfWaves;
		if (isRightPassedWaves)
		{
			yacht.StartOfYacht(TypeOfPushNotification.Awesome, 1f);
		}
		else
		{
			yacht.StartOfYacht(TypeOfPushNotification.Late, 0f);
		}
		// Fraction of m_distance at which the next wave triggers. CheckWaves doubles it each time,
		// so four waves fall at 10%, 20%, 40% and 80% of the race.
		float distanceForWaves = 0.1f;
		while (yacht.Distance < m_distance)
		{
			yacht.Move(0.5f, true);
			graphSpeed.pointValues.Add(new Vector2(yacht.RaceTime, StaticManagerGame.GetSpeedConvertedToKilometersPerHour(yacht.SpeedCurrent)));
			graphAcceleration.pointValues.Add(new Vector2(yacht.RaceTime, yacht.AccelerationCurrent));
			CheckWaves(yacht, isRightPassedWaves, ref distanceForWaves);
		}
	}

	private void InitData()
	{
		m_graphOfSuccessSpeed.pointValues.Clear();
		m_graphOfFailedSpeed.pointValues.Clear();
		m_graphOfWaves.pointValues.Clear();
		m_graphOfSuccessAcceleration.pointValues.Clear();
		m_graphOfFailedAcceleration.pointValues.Clear();
	}

	private void CheckWaves(YachtControl yacht, bool isRightPassedWaves, ref float distanceForWaves)
	{
		// At most one wave triggers per step, even if the yacht crossed more than one threshold in
		// that step.
		if (m_currentNumberOfWaves <= 0 || m_distance * distanceForWaves > yacht.Distance)
		{
			return;
		}
		distanceForWaves *= 2f;
		m_currentNumberOfWaves--;
		// Late runs leave both time results at zero, and only the successful run marks its waves
		// on m_graphOfWaves.
		float[] timeResults = new float[2];
		TypeOfPushNotification[] typeOfPushOfWave = new TypeOfPushNotification[2];
		if (isRightPassedWaves)
		{
			typeOfPushOfWave[0] = TypeOfPushNotification.Awesome;
			typeOfPushOfWave[1] = TypeOfPushNotification.Awesome;
			timeResults[0] = 1f;
			timeResults[1] = 1f;
			m_graphOfWaves.pointValues.Add(new Vector2(yacht.RaceTime, StaticManagerGame.GetSpeedConvertedToKilometersPerHour(yacht.SpeedCurrent)));
		}
		else
		{
			typeOfPushOfWave[0] = TypeOfPushNotification.Late;
			typeOfPushOfWave[1] = TypeOfPushNotification.Late;
		}
		yacht.WaveCollision(typeOfPushOfWave, timeResults);
	}
}
