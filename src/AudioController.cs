/*
 * Picks the background music track and volume from the serialized mode when the component starts,
 * stopping any current music first. The toggle methods turn UI on/off states into the mute flags
 * kept by the static SoundManager. Helper methods can attach the click sound to every button after
 * a one-second wait, start the ambient loops for the current mode, stop the race loops and play
 * the end-race clip, and set a pitch between two bounds. All playback goes through SoundManager by
 * clip name.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioController : MonoBehaviour
{
    [SerializeField]
    private AudioMode m_mode;

    private float m_percentagePlayerSpeedForMax;

    private float m_startSpeedConverted;

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void Start()
    {
        StartMusic();
    }

    private void Update()
    {
    }

    /// <summary>
    /// isON is the toggle's on state, so it is negated: on means not muted.
    /// </summary>
    public void ToggleSFX(bool isON)
    {
        SoundManager.SetSoundMuted(!isON);
    }

    public void ToggleMusic(bool isON)
    {
        SoundManager.SetMusicMuted(!isON);
    }

    public void PlayClickSound()
    {
        SoundManager.PlaySound("click", false, 1f, false);
    }

    private System.Collections.IEnumerator WaitAndAddListenerToAllButtons()
    {
        // Buttons are collected only after this one-second wait, so only buttons that exist by
        // then get the listener.
        yield return new WaitForSeconds(1f);
        AddListenerToAllButtons(() =>
        {
            PlayClickSound();
        });
    }

    private void AddListenerToAllButtons(UnityEngine.Events.UnityAction call)
    {
        // FindObjectsOfTypeAll also returns inactive buttons. Each call adds the listener again,
        // so running this twice plays the click twice.
        Button[] buttons = Resources.FindObjectsOfTypeAll<Button>();

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].onClick.AddListener(call);
        }
    }
        
    private void PlayEndRaceSound()
    {
        // These names must match the ones StartSounds plays, or the loops keep running.
        SoundManager.StopSoundByName("370889__sampleauthor__enginefoley2");
        SoundManager.StopSoundByName("Wind");
        SoundManager.StopSoundByName("44880__fieldrecorder__big-waterfall");
        SoundManager.PlaySound("EndRaceSound", false, 1f, false);
    }

    private void StartMusic()
    {
        // Stopping first keeps the previous mode's track from playing alongside the new one.
        SoundManager.StopMusic();

        if (m_mode == AudioMode.Menu)
        {
            SoundManager.SetMusicVolume(StaticManagerAudio.MUSIC_MENU_LOUDNESS);
            SoundManager.PlayMusic("Menu");
        }
        else
        {
            SoundManager.SetMusicVolume(StaticManagerAudio.MUSIC_GAME_LOUDNESS);
            SoundManager.PlayMusic("Game");
        }
    }

    private void StartSounds()
    {
        SoundManager.StopAllSounds(false);
        SoundManager.SetSoundVolume(1f);

        if(m_mode == AudioMode.Menu)
        {
            SoundManager.PlaySound("Beach Soundscape 3-SoundBible.com-416299667", false, StaticManagerAudio.AMBIENT_SOUND_LOUDNESS, true);
        }
        else
        {
            // Converts the yacht's minimum speed to metres per second and keeps it in
            // m_startSpeedConverted.
            m_startSpeedConverted = StaticManagerGame.GetSpeedConvertedToMetersPerSecond(StaticManagerGame.SPEED_MIN_OF_YACHT);

            SoundManager.PlaySound("370889__sampleauthor__enginefoley2", false, StaticManagerAudio.ENGINE_SOUND_LOUDNESS, true);
            SoundManager.PlaySound("Wind", false, StaticManagerAudio.WIND_SOUND_LOUDNESS, true);
            SoundManager.PlaySound("44880__fieldrecorder__big-waterfall", false, StaticManagerAudio.WATER_SOUND_LOUDNESS, true);
            
            StartTimerForSeagulls();
        }
    }

    private void SetSoundPitch(string sound, float minPitch, float maxPitch, float percentage)
    {
        // Linear blend: with min 0.8, max 1.2 and percentage 0.5 the pitch is 1.0. Percentage is
        // not clamped, so 1.5 gives 1.4.
        SoundManager.SetSoundPicth(sound, minPitch + (maxPitch - minPitch) * percentage);
    }

    private void StartTimerForSeagulls()
    { 
    }

    private float GetRandomTimeForSeaGullsTimer()
    {
        // The float overload of Random.Range can return either bound.
        return Random.Range(StaticManagerAudio.MIN_TIME_FOR_SEAGULLS, StaticManagerAudio.MAX_TIME_FOR_SEAGULLS);
    }
}
