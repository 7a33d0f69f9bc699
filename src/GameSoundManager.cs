/// <summary>
/// Plays the game's music and sound effects through the audio toolkit, honouring the player's
/// music and sound switches.
/// </summary>
public static class GameSoundManager
{
    /// <summary>
    /// Starts the music track (replacing the one playing) after delay seconds.
    /// </summary>
    public static void playMusic(string name, float volume = 1f, float delay = 0f)
    {
        if (!SoundManager.getMusicSwitchSetting())
        {
            return;
        }
        AudioController.PlayMusic(name, volume, delay);
    }

    public static void stopMusic()
    {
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
