/*
 * Scrolls a lever-timing strip leftward each frame and judges lever pushes for each wave. The
 * strip holds two tiling grid panels, wave indicators and player-action markers. Line triggers
 * call EnterZone, ExitZone and PenultimateZoneItem and toggle IsAwesome, while WaveCollider calls
 * WaveIsOnScreen and RemoveOfWave. Every wave has two parts, counted by m_numberOfWavePart. A part
 * is Early when the lever is already in the expected state on entering, Good or Awesome when
 * Update sees it switch while inside, and Late when the zone is left with no result. After the
 * second part, the push types and position results go to GameControl.AfterWavePassed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GridControl : MonoBehaviour
{
	public delegate void GridControlDelegate(bool isTutorial);

	public static event GridControlDelegate EnterGreenZoneEvent;

	public static event GridControlDelegate PenultimateGreenZoneEvent;

	public static event GridControlDelegate EnterRedZoneEvent;

	public static event GridControlDelegate PenultimateRedZoneEvent;

	public static event GridControlDelegate WaveIndicatorIsOnScreenEvent;

	[SerializeField]
	private GameObject m_prefabOfPlayerAction;

	[SerializeField]
	private GameObject m_prefabOfWaveIndicator;

	[SerializeField]
	private RectTransform[] m_grids;

	[SerializeField]
	private RectTransform m_mask;

	[Range(0f, 2f)]
	[SerializeField]
	private float m_lengthOfWaveIndicator;

	[SerializeField]
	private Color[] m_notificationColors;

	[SerializeField]
	private Image m_playerIndicatorImage;

	[SerializeField]
	private Image m_colouredBackgroundImage;

	private static GridControl m_instance;

	private List<GameObject> m_activeWaves;

	private List<GameObject> m_activePlayerActions;

	private float m_speed;

	private int m_widthOfPanel;

	private bool m_isCheckingLever;

	private bool m_isPassedOfWave;

	/// <summary>
	/// True until the first EnterZone of a part, so a later EnterZone in the same part only
	/// launches water and raises events.
	/// </summary>
	private bool m_isStartItem = true;

	/// <summary>
	/// Lever state the current part expects. It starts false and flips on every ExitZone, so the
	/// two parts of a wave alternate.
	/// </summary>
	private bool m_isPush;

	private bool m_isTutorial;

	private TypeOfPushNotification[] m_pushs = new TypeOfPushNotification[2];

	/// <summary>
	/// Position score for each part, in the range 0 to 1, set by CheckWave. Parts judged Early or
	/// Late leave their entry at 0.
	/// </summary>
	private float[] m_waveResults = new float[2];

	private const float PERCENTS_SPEED_OF_WAVE_MIN = 0.3f;

	private const float PERCENTS_SPEED_OF_WAVE_MAX = 0.5f;

	private const float WAVE_MIN_X_SCALE = 0.8f;

	private const float WAVE_MAX_X_SCALE = 1.25f;

	private int m_numberOfWavePart;

	private bool m_isAwesome;

	private Timer m_playerIndicatorColorTimer;

	private Color m_playerIndicatorDefaultColor;

	public static GridControl Instance
	{
		get
		{
			return m_instance;
		}
	}

	public bool IsAwesome
	{
		get
		{
			return m_isAwesome;
		}
		set
		{
			m_isAwesome = value;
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
		m_activeWaves = new List<GameObject>();
		m_activePlayerActions = new List<GameObject>();
		m_playerIndicatorColorTimer = new Timer(1f, false);
		m_playerIndicatorColorTimer.Stop();
		m_playerIndicatorDefaultColor = m_playerIndicatorImage.color;
	}

	private void Start()
	{
		if (DataOfGame.Instance != null)
		{
			m_isTutorial = DataOfGame.Instance.TutorialStatus != TutorialStatus.Completed;
		}
		else
		{
			m_isTutorial = false;
		}
		CreateIndicatorPanel();
		// Speed depends on the panel width, so CreateIndicatorPanel must run first. The scroll
		// speed is computed only here.
		SetSpeed();
	}

	private void Update()
	{
		MoveIndicatorPanel();
		CheckWave();
		CheckColorOfPlayerIndicator();
	}

	public void EnterZone(bool isRedZone)
	{
		if (m_isStartItem)
		{
			// The lever already matches the expected state on entering, so the push came before
			// the zone.
			if (GameControl.Instance.PushOfLever == m_isPush)
			{
				if (m_numberOfWavePart == 0)
				{
					GameUI.Instance.WavePartResultNotification.ShowBeforeWaveResult(TypeOfPushNotification.Early);
				}
				else
				{
					GameUI.Instance.WavePartResultNotification.ShowAfterWaveResult(TypeOfPushNotification.Early);
				}
				CreatePlayerActionIndicator(TypeOfPushNotification.Early);
				m_pushs[m_numberOfWavePart] = TypeOfPushNotification.Early;
				m_isPassedOfWave = true;
			}
			else
			{
				// Judging continues in CheckWave from Update until the lever switches or ExitZone
				// ends the part.
				m_isCheckingLever = true;
			}
			m_isStartItem = false;
		}
		WaterObjects.Instance.Launch(TypeOfWaterObjects.Wave);
		if (isRedZone)
		{
			if (EnterRedZoneEvent != null)
			{
				EnterRedZoneEvent(m_isTutorial);
			}
		}
		else if (EnterGreenZoneEvent != null)
		{
			EnterGreenZoneEvent(m_isTutorial);
		}
	}

	public void PenultimateZoneItem(bool isRedZone)
	{
		if (isRedZone)
		{
			if (PenultimateRedZoneEvent != null)
			{
				PenultimateRedZoneEvent(m_isTutorial);
			}
		}
		else if (PenultimateGreenZoneEvent != null)
		{
			PenultimateGreenZoneEvent(m_isTutorial);
		}
	}

	public void ExitZone()
	{
		m_isCheckingLever = false;
		m_isStartItem = true;
		m_isPush = !m_isPush;
		if (!m_isPassedOfWave)
		{
			if (m_numberOfWavePart == 0)
			{
				GameUI.Instance.WavePartResultNotification.ShowBeforeWaveResult(TypeOfPushNotification.Late);
			}
			else
			{
				GameUI.Instance.WavePartResultNotification.ShowAfterWaveResult(TypeOfPushNotification.Late);
			}
			CreatePlayerActionIndicator(TypeOfPushNotification.Late);
			m_pushs[m_numberOfWavePart] = TypeOfPushNotification.Late;
		}
		else
		{
			m_isPassedOfWave = false;
		}
		m_numberOfWavePart++;
		if (m_numberOfWavePart == 2)
		{
			GameControl.Instance.AfterWavePassed(m_pushs, m_waveResults);
			// A fresh array keeps the one handed to GameControl from being overwritten by the next
			// wave.
			m_waveResults = new float[2];
			m_numberOfWavePart = 0;
		}
	}

	public void LaunchWave()
	{
		GameObject waveIndicator = m_prefabOfWaveIndicator.Spawn(m_mask.transform);
		RectTransform waveRect = waveIndicator.GetComponent<RectTransform>();
		waveRect.sizeDelta = new Vector2(m_widthOfPanel * m_lengthOfWaveIndicator, 0f);
		waveRect.anchoredPosition = new Vector2(m_widthOfPanel, 0f);
		// A random horizontal scale between 0.8 and 1.25 varies the width of each wave indicator.
		waveRect.localScale = new Vector3(Random.Range(WAVE_MIN_X_SCALE, WAVE_MAX_X_SCALE), waveRect.localScale.y, waveRect.localScale.z);
		m_activeWaves.Add(waveIndicator);
	}

	public void RemoveOfWave()
	{
		// Waves are appended in LaunchWave and removed from the front, so index 0 is the oldest
		// wave still on the strip. CheckWave also judges against that wave.
		GameObject wave = m_activeWaves[0];
		m_activeWaves.RemoveAt(0);
		wave.Recycle<GameObject>();
	}

	public void WaveIsOnScreen()
	{
		if (WaveIndicatorIsOnScreenEvent != null)
		{
			WaveIndicatorIsOnScreenEvent(m_isTutorial);
		}
	}

	private void CheckWave()
	{
		if (!m_isCheckingLever || GameControl.Instance.PushOfLever != m_isPush)
		{
			return;
		}
		m_isCheckingLever = false;
		TypeOfPushNotification typeOfPushNotification = ((!m_isAwesome) ? TypeOfPushNotification.Good : TypeOfPushNotification.Awesome);
		float indicatorX = m_playerIndicatorImage.rectTransform.position.x;
		RectTransform waveRect = m_activeWaves[0].GetComponent<RectTransform>();
		// Child m_numberOfWavePart + 1 of the wave is the current part. Within it, child 1 marks
		// the zone start and child 2 the zone end, and their collider edges give the zone's left
		// and right x.
		Transform wavePart = waveRect.GetChild(m_numberOfWavePart + 1);
		Transform zoneStart = wavePart.GetChild(1);
		BoxCollider2D zoneStartCollider = zoneStart.GetComponent<BoxCollider2D>();
		Transform zoneEnd = wavePart.GetChild(2);
		BoxCollider2D zoneEndCollider = zoneEnd.GetComponent<BoxCollider2D>();
		float zoneStartX = zoneStart.position.x + zoneStartCollider.offset.x - zoneStartCollider.size.x / 2f;
		float zoneEndX = zoneEnd.position.x + zoneEndCollider.offset.x + zoneEndCollider.size.x / 2f;
		if (m_numberOfWavePart == 0)
		{
			GameUI.Instance.WavePartResultNotification.ShowBeforeWaveResult(typeOfPushNotification);
			// Fraction of the zone already crossed by the indicator. With zoneStartX 100, zoneEndX
			// 300 and indicatorX 250 this is 0.75, while the second part stores 1 - 0.75 = 0.25.
			// Positions outside the zone clamp to 0 or 1.
			m_waveResults[0] = Mathf.Clamp((indicatorX - zoneStartX) / (zoneEndX - zoneStartX), 0f, 1f);
		}
		else
		{
			GameUI.Instance.WavePartResultNotification.ShowAfterWaveResult(typeOfPushNotification);
			m_waveResults[1] = Mathf.Clamp(1f - (indicatorX - zoneStartX) / (zoneEndX - zoneStartX), 0f, 1f);
		}
		CreatePlayerActionIndicator(typeOfPushNotification);
		m_pushs[m_numberOfWavePart] = typeOfPushNotification;
		m_isPassedOfWave = true;
	}

	private void SetSpeed()
	{
		float speedConvertedToKilometersPerHour = StaticManagerGame.GetSpeedConvertedToKilometersPerHour(GameControl.Instance.PlayerYacht.SpeedCurrent);
		float speedInPercent = speedConvertedToKilometersPerHour * 100f / StaticManagerGame.SPEED_MAX;
		// Pixels per second, from 30% of the panel width at zero speed to 50% at SPEED_MAX. For
		// example, a 540-pixel panel at 50% of top speed gives 162 + 0.2 * 540 * 0.5 = 216.
		m_speed = m_widthOfPanel * PERCENTS_SPEED_OF_WAVE_MIN + (PERCENTS_SPEED_OF_WAVE_MAX - PERCENTS_SPEED_OF_WAVE_MIN) * m_widthOfPanel * speedInPercent / 100f;
	}

	private void MoveIndicatorPanel()
	{
		for (int i = 0; i < 2; i++)
		{
			// Leapfrogs the two half-screen grids: once one is a full panel width off to the left,
			// it moves to the right of the other and keeps the overshoot. With width 540 and x
			// -545, the overshoot is -5 and the new x is 535.
			if (m_grids[i].anchoredPosition.x < -m_widthOfPanel)
			{
				float overshoot = m_widthOfPanel + m_grids[i].anchoredPosition.x;
				m_grids[i].anchoredPosition = new Vector2(m_widthOfPanel + overshoot, m_grids[i].anchoredPosition.y);
			}
			m_grids[i].anchoredPosition = new Vector2(m_grids[i].anchoredPosition.x - m_speed * Time.deltaTime, m_grids[i].anchoredPosition.y);
		}
		foreach (GameObject activeWave in m_activeWaves)
		{
			RectTransform waveRect = activeWave.GetComponent<RectTransform>();
			waveRect.anchoredPosition = new Vector2(waveRect.anchoredPosition.x - m_speed * Time.deltaTime, waveRect.anchoredPosition.y);
		}
		MovePlayerActionIndicators();
	}

	private void MovePlayerActionIndicators()
	{
		List<GameObject> toRecycle = new List<GameObject>();
		for (int i = 0; i < m_activePlayerActions.Count; i++)
		{
			RectTransform actionRect = m_activePlayerActions[i].GetComponent<RectTransform>();
			// Markers are dropped once they pass a third of the panel width left of the origin.
			// The width divides as integers, so 540 gives -180.
			if (actionRect.anchoredPosition.x <= -m_widthOfPanel / 3)
			{
				// Stepping i back keeps the element that moves into index i from being skipped.
				m_activePlayerActions.Remove(m_activePlayerActions[i]);
				i--;
				toRecycle.Add(actionRect.gameObject);
			}
			else
			{
				actionRect.anchoredPosition = new Vector2(actionRect.anchoredPosition.x - m_speed * Time.deltaTime, actionRect.anchoredPosition.y);
			}
		}
		for (int j = 0; j < toRecycle.Count; j++)
		{
			toRecycle[j].Recycle<GameObject>();
		}
	}

	private void CreateIndicatorPanel()
	{
		// Half the screen width, rounded down by integer division. Each grid covers one such
		// panel, and the second starts where the first ends.
		m_widthOfPanel = Screen.width / 2;
		m_grids[0].sizeDelta = new Vector2(m_widthOfPanel, 0f);
		m_grids[1].sizeDelta = new Vector2(m_widthOfPanel, 0f);
		m_grids[1].anchoredPosition = new Vector2(m_widthOfPanel, 0f);
	}

	private void CreatePlayerActionIndicator(TypeOfPushNotification typeOfNotification)
	{
		GameObject playerAction = m_prefabOfPlayerAction.Spawn(m_mask.transform);
		RectTransform actionRect = playerAction.GetComponent<RectTransform>();
		actionRect.sizeDelta = new Vector2(0f, 0f);
		// New markers start at x 0 and then scroll left in MovePlayerActionIndicators.
		actionRect.anchoredPosition = new Vector2(0f, 0f);
		Color color = default(Color);
		// m_notificationColors needs four entries in the order Awesome, Early, Good, Late. Any
		// other type leaves the default color.
		switch (typeOfNotification)
		{
		case TypeOfPushNotification.Awesome:
			color = m_notificationColors[0];
			break;
		case TypeOfPushNotification.Early:
			color = m_notificationColors[1];
			break;
		case TypeOfPushNotification.Good:
			color = m_notificationColors[2];
			break;
		case TypeOfPushNotification.Late:
			color = m_notificationColors[3];
			break;
		}
		playerAction.GetComponent<Image>().color = color;
		m_playerIndicatorImage.color = color;
		m_colouredBackgroundImage.color = color;
		m_playerIndicatorImage.GetComponent<Animator>().SetTrigger("PlayerAction");
		// A new Timer replaces the old one, so CheckColorOfPlayerIndicator restores the default
		// colors counting from the latest action.
		m_playerIndicatorColorTimer = new Timer(1f, false);
		m_activePlayerActions.Add(playerAction);
	}

	private void CheckColorOfPlayerIndicator()
	{
		if (m_playerIndicatorColorTimer.Launch())
		{
			m_playerIndicatorImage.color = m_playerIndicatorDefaultColor;
			m_colouredBackgroundImage.color = Color.black;
		}
	}
}
