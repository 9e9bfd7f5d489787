/*
 * Syncs the SFX and music toggles with SoundManager's mute state at start, inverting each flag and
 * skipping toggles left unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioView : MonoBehaviour
{
    [SerializeField]
    private Toggle m_sfxToggle;

    [SerializeField]
    private Toggle m_musicToggle;

    private void Start()
    {
        if(m_sfxToggle != null)
        {
            m_sfxToggle.isOn = !SoundManager.GetSoundMuted();
        }

        if(m_musicToggle != null)
        {
            m_musicToggle.isOn = !SoundManager.GetMusicMuted();
        }
    }
}
