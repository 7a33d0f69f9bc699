/// <summary>
/// Plays the game's music and sound effects through the audio toolkit, honouring the player's
/// music and sound switches.
/// </summary>
public static class GameSoundManager
{
    /// <summary>
    /// The music asked for last, kept while music is switched off so it can start when it is
    /// switched back on. Null after stopMusic.
    /// </summary>
    public static string currentMusic { get; private set; }

    /// <summary>
    /// Starts the music track (replacing the one playing) after delay seconds.
    /// </summary>
    public static void playMusic(string name, float volume = 1f, float delay = 0f)
    {
        currentMusic = name;
        if (!SoundManager.getMusicSwitchSetting())
        {
            return;
        }
        AudioController.PlayMusic(name, volume, delay);
    }

    public static void stopMusic()
    {
        currentMusic = null;
        AudioController.StopMusic();
    }

    public static void playSFX(string name, float volume = 1f)
    {
        if (!SoundManager.getSFXSwitchSetting())
        {
            return;
        }
        AudioController.Play(name, volume);
    }
}
