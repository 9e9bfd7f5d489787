/*
 * Runs the race tutorial. It listens to static events from GameControl, GridControl, StartingGame,
 * LeverArmControl and PumpJet, pauses the race through Pause, and raises its own static
 * AttractAttention and YachtIcon events with localized text for the UI to show or hide. The
 * tutorial status read in OnEnable decides which groups of events are subscribed. Hints form a
 * chain: a show step pauses and arms the shared close button with the next hide step through
 * SetCloseHintButton, and that hide step raises the next hint or resumes. Flags updated by lever
 * and zone events, mainly m_isGasButtonPushed, m_isPlayerInGasMode and m_isFirstWaveHelper, decide
 * which hint appears.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

public class TutorialControl : MonoBehaviour
{
	/// <summary>
	/// With shouldShow true, the text is the hint to display. Hide calls pass false and leave the
	/// text empty.
	/// </summary>
	public delegate void TutorialControlDelegate(bool shouldShow, string text = "");

	public delegate void CloseHintButtonDelegate();

	public delegate void PreparePumpJetTutorialDelegate();

	public static event TutorialControlDelegate AttractAttentionToLever;

	public static event TutorialControlDelegate AttractAttentionToYachtIcon;

	public static event TutorialControlDelegate AttractAttentionToGoodZone;

	public static event TutorialControlDelegate AttractAttentionToWaveIndicator;

	public static event TutorialControlDelegate AttractAttentionToCurrentIndicatorState;

	public static event TutorialControlDelegate AttractAttentionToPumpJet;

	public static event TutorialControlDelegate YachtIconEnteredGoodZone;

	public static event TutorialControlDelegate YachtIconExitedGoodZone;

	public static event TutorialControlDelegate PlayerCompletedHoldYachtIconInSector;

	/// <summary>
	/// Raised after each click on the close button, following the step handler that was added
	/// before it.
	/// </summary>
	public static event CloseHintButtonDelegate CloseHintButtonEvent;

	[SerializeField]
	private UnityEngine.UI.Button  m_closeButton;

	[SerializeField]
	private GameObject m_tempNotAllowLever;

	[SerializeField]
	private Pause m_pause;

	/// <summary>
	/// These three flags are overwritten in OnEnable when DataOfGame.Instance exists. Otherwise the
	/// inspector values stay.
	/// </summary>
	[SerializeField]
	private bool m_startingGameTutorial;

	[SerializeField]
	private bool m_waveGameplayTutorial;

	[SerializeField]
	private bool m_pumpJetTutorial;

	/// <summary>
	/// Set by Gas and cleared by Stop. Read by the zone-end hints and the start checks.
	/// </summary>
	private bool m_isGasButtonPushed;

	private bool m_isFinished;

	/// <summary>
	/// True until the first EndOfGasZone. During the first wave, hints come from zone entries;
	/// after it they come from the penultimate-zone events.
	/// </summary>
	private bool m_isFirstWaveHelper = true;

	private bool m_isFirstStartingGameFinished;

	private bool m_isPlayerInGasMode = true;

	/// <summary>
	/// Set when the wave indicator comes on screen and cleared on entering a stop zone. It chooses
	/// the text of the Stop hint.
	/// </summary>
	private bool m_isWaveIndicatorMoveToPlayerIndicator;

	/// <summary>
	/// False during the starting-game tutorial until WaitFirstUseLeverHint sets it. Until then, Gas
	/// outside gas mode gives no warning.
	/// </summary>
	private bool m_canPauseRaceInGasZone;

	void OnEnable()
	{
		if(DataOfGame.Instance != null)
		{
			TutorialStatus currentTutorialStatus = DataOfGame.Instance.TutorialStatus;
			m_startingGameTutorial = currentTutorialStatus == TutorialStatus.GameStartTutorial;
			m_waveGameplayTutorial = currentTutorialStatus == TutorialStatus.WavesTutorial;
			m_pumpJetTutorial = currentTutorialStatus == TutorialStatus.GameStartTutorial;
		}
		if(m_waveGameplayTutorial)
		{
			GridControl.EnterRedZoneEvent += StopZoneEntered;
			GridControl.EnterGreenZoneEvent += GasZoneEntered;
			GridControl.PenultimateRedZoneEvent += EndOfStopZone;
			GridControl.PenultimateGreenZoneEvent += EndOfGasZone;
			// Two handlers share this event. ShowWaveIndicatorHint unsubscribes itself after its
			// first tutorial call, while WaveIndicatorEnterScreen keeps setting its flag.
			GridControl.WaveIndicatorIsOnScreenEvent += ShowWaveIndicatorHint;
			GridControl.WaveIndicatorIsOnScreenEvent += WaveIndicatorEnterScreen;
			GameControl.StartRaceEvent += CheckIfGasIsPushedAtStart;
		}

		GameControl.ReadyForStartingGameEvent += ShowLeverHint;

		GameControl.FinishRaceEvent += FinishRace;

		if(m_startingGameTutorial)
		{
			StartingGame.PlayerHoldYachtInSectorForTime += PlayerCompletedHoldingYachtIconInSector;
			StartingGame.FirstStartingGameFinished += FirstStartingGameFinished;
		}
		m_canPauseRaceInGasZone = !m_startingGameTutorial;
	}

	void OnDisable()
	{
		if(m_waveGameplayTutorial)
		{
			GridControl.EnterRedZoneEvent -= StopZoneEntered;
			GridControl.EnterGreenZoneEvent -= GasZoneEntered;
			GridControl.PenultimateRedZoneEvent -= EndOfStopZone;
			GridControl.PenultimateGreenZoneEvent -= EndOfGasZone;
			GridControl.WaveIndicatorIsOnScreenEvent -= ShowWaveIndicatorHint;
			GridControl.WaveIndicatorIsOnScreenEvent -= WaveIndicatorEnterScreen;
			GameControl.StartRaceEvent -= CheckIfGasIsPushedAtStart;
		}
		GameControl.ReadyForStartingGameEvent -= ShowLeverHint;
		GameControl.FinishRaceEvent -= FinishRace;
		// Removing a handler that was never added does nothing in C#, so these removals need no
		// flag check.
		StartingGame.PlayerHoldYachtInSectorForTime -= PlayerCompletedHoldingYachtIconInSector;
		StartingGame.FirstStartingGameFinished -= FirstStartingGameFinished;

		if(m_startingGameTutorial)
		{
			// Added in HideGoodZoneHint, not in OnEnable.
			StartingGame.PlayerHoldYachtInSector -= YachtIconInSector;
			StartingGame.PlayerHoldYachtOutOfSector -= YachtIconOutOfSector;
		}
	}

	void OnDestroy()
	{
		// The lever and sector-state handlers are added by the hint steps, not in OnEnable, so they
		// are released when the component goes.
		LeverArmControl.Gas -= Gas;
		LeverArmControl.Stop -= Stop;
		StartingGame.ChangeOutSectorStateEvent -= ChangeOutSectorState;
	}

	/// <summary>
	/// Bound to the close button by ShowWaveIndicatorHint. If the lever was not yet pushed, it
	/// calls OnPause again and raises the lever hint.
	/// </summary>
	public void HideWaveIndicatorHint()
	{
		SetCloseHintButton(false);
		m_pause.OnPause();
		AttractAttentionToWaveIndicator(false);
		if(!m_isGasButtonPushed)
		{
			m_pause.OnPause();
			AttractAttentionToLever(true, LocalizationManager.Instance.GetLocalizedValue("use_lever"));
		}
	}

	/// <summary>
	/// StartCoroutine by string needs the name to match WaitFirstUseLeverHint exactly.
	/// </summary>
	private void FirstStartingGameFinished(bool isTutorial)
	{
		if(isTutorial)
		{
			m_isFirstStartingGameFinished = true;
			StartingGame.PlayerHoldYachtInSector -= YachtIconInSector;
			StartingGame.PlayerHoldYachtOutOfSector -= YachtIconOutOfSector;
			StartCoroutine("WaitFirstUseLeverHint");
		}
	}

	/// <summary>
	/// First step of the chain. Its close button leads to HideLeverHint.
	/// </summary>
	private void ShowLeverHint(bool isTutorial)
	{
		if(isTutorial)
		{
			m_pause.OnPause();
			AttractAttentionToLever(true, LocalizationManager.Instance.GetLocalizedValue("lever_showing_text_hint"));
			SetCloseHintButton(true, HideLeverHint);
		}
	}

	private void ShowPumpJetHint(bool isTutorial)
	{
		// While this hint is shown, the lever handlers are detached. HidePumpJetHint attaches them
		// again.
		if(isTutorial && m_pumpJetTutorial)
		{
			m_pause.OnPause();
			AttractAttentionToPumpJet(true, LocalizationManager.Instance.GetLocalizedValue("pumpJet_showing_text_hint"));
			if(m_waveGameplayTutorial)
			{
				LeverArmControl.Gas -= Gas;
				LeverArmControl.Stop -= Stop;
			}
			PumpJet.PumpJetUsed += HidePumpJetHint;
		}
	}

	private void HidePumpJetHint()
	{
		// Acts only while paused, so a pump jet use outside this hint changes nothing.
		if(m_pumpJetTutorial && m_pause.IsPause)
		{
			m_pause.OnPause();
			if(m_waveGameplayTutorial)
			{
				LeverArmControl.Gas += Gas;
				LeverArmControl.Stop += Stop;
			}
			AttractAttentionToPumpJet(false);
			if(m_pumpJetTutorial)
			{
				GameControl.WavePassedTutorialEvent -= ShowPumpJetHint;
			}
		}
	}

	private void HideLeverHint()
	{
		AttractAttentionToLever(false);
		GameControl.Instance.StartStartingGameOrRace();

		// With a starting game in the tutorial, the chain goes on to yacht icon, then good zone,
		// then lever. Otherwise the race resumes, and in the wave tutorial the lever handlers are
		// attached.
		if(GameControl.Instance.WithStartingGame && m_startingGameTutorial)
		{
			AttractAttentionToYachtIcon(true, LocalizationManager.Instance.GetLocalizedValue("yacht_icon_text_hint"));
			SetCloseHintButton(true, HideYachtIconHint);
		}
		else
		{
			if(m_waveGameplayTutorial)
			{
				LeverArmControl.Gas += Gas;
				LeverArmControl.Stop += Stop;
			}
			m_pause.OnPause();
			SetCloseHintButton(false);
		}
	}

	private void HideDoNotPushLeverHint()
	{
		AttractAttentionToLever(false);
		SetCloseHintButton(false);
		if(m_pause.IsPause)
		{
			m_pause.OnPause();
		}
	}

	private void HideYachtIconHint()
	{
		AttractAttentionToYachtIcon(false);
		AttractAttentionToGoodZone(true, LocalizationManager.Instance.GetLocalizedValue("good_zone_text_hint"));
		// Starts the zone feedback with the "slow_starting_game" text before the player acts.
		YachtIconExitedGoodZone(true, LocalizationManager.Instance.GetLocalizedValue("slow_starting_game"));
		SetCloseHintButton(true, HideGoodZoneHint);
	}

	private void HideGoodZoneHint()
	{
		AttractAttentionToGoodZone(false);
		SetCloseHintButton(false);
		AttractAttentionToLever(true, LocalizationManager.Instance.GetLocalizedValue("use_lever"));
		// Gas is always attached here, but Stop only in the wave tutorial.
		LeverArmControl.Gas += Gas;
		if(m_waveGameplayTutorial)
		{
			LeverArmControl.Stop += Stop;
		}
		StartingGame.PlayerHoldYachtInSector += YachtIconInSector;
		StartingGame.PlayerHoldYachtOutOfSector += YachtIconOutOfSector;
		// PlayerCompletedHoldingYachtIconInSector removes all three of these. OnDestroy also
		// removes ChangeOutSectorState.
		StartingGame.ChangeOutSectorStateEvent += ChangeOutSectorState;
	}

	private void YachtIconInSector()
	{
		YachtIconEnteredGoodZone(true, LocalizationManager.Instance.GetLocalizedValue("good_starting_game"));
	}

	private void YachtIconOutOfSector()
	{
		YachtIconExitedGoodZone(true, LocalizationManager.Instance.GetLocalizedValue("bad_starting_game"));
	}

	private void ChangeOutSectorState(string s)
	{
		YachtIconExitedGoodZone(true,s);
	}

	private void FinishRace(bool isPlayerWin, bool isCareer)
	{
		// Once set, every zone and lever handler stops raising hints.
		m_isFinished = true;
	}

	private void ShowWaveIndicatorHint(bool isTutorial)
	{
		if(isTutorial)
		{
			m_pause.OnPause();
			AttractAttentionToWaveIndicator(true, LocalizationManager.Instance.GetLocalizedValue("wave_indicator_hint"));
			SetCloseHintButton(true, HideWaveIndicatorHint);
			GridControl.WaveIndicatorIsOnScreenEvent -= ShowWaveIndicatorHint;
		}
	}

	private void WaveIndicatorEnterScreen(bool isTutorial)
	{
		if(isTutorial)
		{
			m_isWaveIndicatorMoveToPlayerIndicator = true;
		}
	}

	private void HideHintToCurrentIndicatorState()
	{
		AttractAttentionToCurrentIndicatorState(false);
		SetCloseHintButton(false);
		if(m_pause.IsPause)
		{
			m_pause.OnPause();
		}
	}

	private void StopZoneEntered(bool isTutorial)
	{
		if(isTutorial)
		{
			m_isWaveIndicatorMoveToPlayerIndicator = false;
			m_isPlayerInGasMode = false;
			// Only during the first wave. The close button is armed with
			// HideHintToCurrentIndicatorState.
			if(!m_isFinished && m_isFirstWaveHelper)
			{
				m_pause.OnPause();
				SetCloseHintButton(true, HideHintToCurrentIndicatorState);
				AttractAttentionToCurrentIndicatorState(true, LocalizationManager.Instance.GetLocalizedValue("red_zone_hint"));
			}
		}
	}

	private void GasZoneEntered(bool isTutorial)
	{
		if(isTutorial)
		{
			m_isPlayerInGasMode = true;
			// Unlike StopZoneEntered, this arms no close button.
			if(!m_isFinished && m_isFirstWaveHelper)
			{
				m_pause.OnPause();
				AttractAttentionToCurrentIndicatorState(true, LocalizationManager.Instance.GetLocalizedValue("green_zone_hint"));
			}
		}
	}

	private void EndOfStopZone(bool isTutorial)
	{
		if(isTutorial)
		{
			// After the first wave, a hint appears only if the lever is in the wrong state. For
			// example, a stop zone ending while gas is pushed shows the red-zone hint.
			if(!m_isFinished && !m_isFirstWaveHelper && m_isGasButtonPushed)
			{
				m_pause.OnPause();
				AttractAttentionToCurrentIndicatorState(true, LocalizationManager.Instance.GetLocalizedValue("red_zone_hint"));
			}
		}
	}

	private void EndOfGasZone(bool isTutorial)
	{
		if(isTutorial)
		{
			// Mirror of EndOfStopZone: a gas zone ending without gas pushed shows the green-zone
			// hint.
			if(!m_isFinished && !m_isFirstWaveHelper && !m_isGasButtonPushed)
			{
				m_pause.OnPause();
				AttractAttentionToCurrentIndicatorState(true, LocalizationManager.Instance.GetLocalizedValue("green_zone_hint"));
			}
		}
		// Cleared even when isTutorial is false, so the first EndOfGasZone always ends the
		// first-wave mode.
		if(m_isFirstWaveHelper)
		{
			m_isFirstWaveHelper = false;
		}
	}

	private void PlayerCompletedHoldingYachtIconInSector()
	{
		PlayerCompletedHoldYachtIconInSector(false);
		StartingGame.PlayerHoldYachtInSector -= YachtIconInSector;
		StartingGame.PlayerHoldYachtOutOfSector -= YachtIconOutOfSector;
		StartingGame.ChangeOutSectorStateEvent -= ChangeOutSectorState;
	}

	private void CheckIfGasIsPushedAtStart(bool isTutorial, TypeOfPushNotification typeOfStart)
	{
		// When the race starts without the lever pushed, it pauses and asks the player to use the
		// lever.
		if(isTutorial && !m_isGasButtonPushed)
		{
			m_pause.OnPause();
			AttractAttentionToLever(true, LocalizationManager.Instance.GetLocalizedValue("use_lever"));
		}
	}

	private void Gas()
	{
		if(!m_isFinished)
		{
			m_isGasButtonPushed = true;
			if(m_pause.IsPause)
			{
				// On the first wave the entry hints are closed only through
				// HideHintToCurrentIndicatorState, when in gas mode.
				if(!m_isFirstWaveHelper)
				{
					AttractAttentionToCurrentIndicatorState(false);
				}
				// If the lever is pushed during a paused hint in gas mode, the current hint and
				// the lever hint both close.
				if(m_isPlayerInGasMode)
				{
					HideHintToCurrentIndicatorState();
					AttractAttentionToLever(false);
					if(!m_waveGameplayTutorial)
					{
						// Outside the wave tutorial nothing after this first push needs the lever,
						// so Gas is removed.
						LeverArmControl.Gas -= Gas;
					}
				}
			}
			else if( !m_isPlayerInGasMode && m_canPauseRaceInGasZone )
			{
				m_pause.OnPause();
				SetCloseHintButton(true, HideDoNotPushLeverHint);
				AttractAttentionToLever(true, LocalizationManager.Instance.GetLocalizedValue("use_lever_only_in_non_prewave_zone"));
			}
		}
	}

	private void Stop()
	{
		if(!m_isFinished)
		{
			m_isGasButtonPushed = false;
			if(m_pause.IsPause)
			{
				// After the first wave, releasing the lever during a pause closes both the
				// indicator hint and the warning.
				if(!m_isFirstWaveHelper)
				{
					HideHintToCurrentIndicatorState();
					HideDoNotPushLeverHint();
				}
			}
			else if(m_isPlayerInGasMode && ( m_isFirstStartingGameFinished || !m_startingGameTutorial) )
			{
				if(m_waveGameplayTutorial)
				{
					m_pause.OnPause();
					if(m_isWaveIndicatorMoveToPlayerIndicator)
					{
						AttractAttentionToLever(true, LocalizationManager.Instance.GetLocalizedValue("stop_use_lever_only_in_prewave_zone"));
					}
					else
					{
						AttractAttentionToLever(true, LocalizationManager.Instance.GetLocalizedValue("use_lever"));
					}
				}
			}
		}
	}

	/// <summary>
	/// Activation changes only when the state differs. Activating replaces every listener: the step
	/// handler first, then InvokeCloseHintButtonEvent. For example, SetCloseHintButton(true,
	/// HideLeverHint) makes a click run HideLeverHint and then raise CloseHintButtonEvent.
	/// Deactivating leaves the listeners in place.
	/// </summary>
	private void SetCloseHintButton(bool setActive, UnityAction function = null)
	{
		if(m_closeButton.gameObject.activeInHierarchy != setActive)
		{
			m_closeButton.gameObject.SetActive(setActive);
			m_tempNotAllowLever.SetActive(setActive);
		}
		if(setActive)
		{
			m_closeButton.onClick.RemoveAllListeners();
			if(function != null)
			{
				m_closeButton.onClick.AddListener(function);
			}
			m_closeButton.onClick.AddListener(InvokeCloseHintButtonEvent);
		}
	}

	private void InvokeCloseHintButtonEvent()
	{
		// Skips the raise when nothing is subscribed, which would otherwise throw.
		if(CloseHintButtonEvent != null)
		{
			CloseHintButtonEvent();
		}
	}

	/// <summary>
	/// Holds gas mode off for one second, then turns gas mode and the gas-zone warning on. If the
	/// lever is still not pushed, it calls Stop. Because m_isFirstStartingGameFinished is already
	/// set, Stop then pauses with a lever hint in the wave tutorial.
	/// </summary>
	IEnumerator WaitFirstUseLeverHint()
	{
		m_isPlayerInGasMode = false;
		yield return new WaitForSeconds(1f);
		m_isPlayerInGasMode = true;
		m_canPauseRaceInGasZone = true;
		if(!m_isGasButtonPushed)
		{
			Stop();
		}
	}
}
