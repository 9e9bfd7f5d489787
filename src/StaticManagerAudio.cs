/// <summary>
/// Holds fixed audio settings: sound and music names, loudness levels from 0.05 to 0.7, minimum and
/// maximum pitch pairs for the engine, water and wind sounds, and a 4 to 8 bound pair for seagull
/// timing. The values are const, so the compiler copies them into every place that reads them, and
/// any code that uses them must be rebuilt when one changes.
/// </summary>
public class StaticManagerAudio
{
    public const string CLICK_SOUND_NAME = "click";
    public const string END_RACE_SOUND_NAME = "EndRaceSound";
    public const string AMBIENT_SOUND_NAME = "Beach Soundscape 3-SoundBible.com-416299667";
    public const string MUSIC_MENU_NAME = "Menu";
    public const string MUSIC_GAME_NAME = "Game";
    public const string ENGINE_SOUND_NAME = "370889__sampleuser__enginefoley2";
    public const string WATER_SOUND_NAME = "44880__sampleuser__big-waterfall";
    public const string WIND_SOUND_NAME = "Wind";
    public const string SEAGULLS_SOUND_NAME = "Seagulls";

    public const float AMBIENT_SOUND_LOUDNESS = 0.15f;
    public const float ENGINE_SOUND_LOUDNESS = 0.7f;
    public const float WATER_SOUND_LOUDNESS = 0.2f;
    public const float WIND_SOUND_LOUDNESS = 0.2f;
    public const float SEAGULLS_SOUND_LOUDNESS = 0.05f;
    public const float MUSIC_MENU_LOUDNESS = 0.3f;
    public const float MUSIC_GAME_LOUDNESS = 0.3f;

    public const float ENGINE_SOUND_MIN_PITCH = 1f;
    public const float ENGINE_SOUND_MAX_PITCH = 2f;
    public const float WATER_SOUND_MIN_PITCH = 0.4f;
    public const float WATER_SOUND_MAX_PITCH = 1f;
    public const float WIND_SOUND_MIN_PITCH = 0.3f;
    public const float WIND_SOUND_MAX_PITCH = 1.5f;

    public const float MIN_TIME_FOR_SEAGULLS = 4f;
    public const float MAX_TIME_FOR_SEAGULLS = 8f;
}
