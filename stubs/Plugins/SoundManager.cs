// Stand-in for the SoundManager audio asset: keeps mute flags (in PlayerPrefs, like a saved
// setting), volumes, the music track and the looping sounds by name; logs what would play.
using System.Collections.Generic;
using UnityEngine;

public static class SoundManager
{
    private const string SoundMutedKey = "SoundManager.SoundMuted";
    private const string MusicMutedKey = "SoundManager.MusicMuted";

    public static float SoundVolume = 1f;
    public static float MusicVolume = 1f;
    public static string Music;
    public static readonly List<string> Loops = new List<string>();
    public static readonly Dictionary<string, float> Pitches = new Dictionary<string, float>();

    public static bool GetSoundMuted() { return PlayerPrefs.GetInt(SoundMutedKey, 0) == 1; }

    public static bool GetMusicMuted() { return PlayerPrefs.GetInt(MusicMutedKey, 0) == 1; }

    public static void SetSoundMuted(bool muted)
    {
        PlayerPrefs.SetInt(SoundMutedKey, muted ? 1 : 0);
        Host.Log("[Sound] sounds " + (muted ? "muted" : "on"));
    }

    public static void SetMusicMuted(bool muted)
    {
        PlayerPrefs.SetInt(MusicMutedKey, muted ? 1 : 0);
        Host.Log("[Sound] music " + (muted ? "muted" : "on"));
    }

    public static void SetSoundVolume(float volume) { SoundVolume = volume; }

    public static void SetMusicVolume(float volume) { MusicVolume = volume; }

    public static void PlayMusic(string name)
    {
        Music = name;
        Host.Log("[Sound] music " + name + (GetMusicMuted() ? " (muted)" : ""));
    }

    public static void StopMusic()
    {
        if (Music == null) return;
        Host.Log("[Sound] music stop " + Music);
        Music = null;
    }

    /// <summary>
    /// Nothing is heard; singleton and volume are ignored and only looping names are kept.
    /// </summary>
    public static void PlaySound(string name, bool singleton, float volume, bool loop)
    {
        if (loop)
        {
            if (Loops.Contains(name)) return;
            Loops.Add(name);
        }
        Host.Log("[Sound] " + (loop ? "loop " : "sound ") + name + (GetSoundMuted() ? " (muted)" : ""));
    }

    public static void StopSoundByName(string name)
    {
        if (Loops.Remove(name)) Host.Log("[Sound] stop " + name);
    }

    public static void StopAllSounds(bool includeMusic)
    {
        Loops.Clear();
        if (includeMusic) StopMusic();
    }

    public static void SetSoundPicth(string name, float pitch) { Pitches[name] = pitch; }
}
