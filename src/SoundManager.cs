/// <summary>
/// The player's music and sound effect switches, on by default and kept in the user defaults, and
/// their application to the audio toolkit.
/// </summary>
public static class SoundManager
{
    /// <summary>
    /// Keys store "off", so a fresh install has both switches on.
    /// </summary>
    public const string MusicOffKey = "MusicOff";
    public const string SFXOffKey = "SFXOff";

    public static bool getMusicSwitchSetting()
    {
        return !Common.BoolFromUserDefaults(MusicOffKey);
    }

    public static void setMusicSwitchSetting(bool on)
    {
        Common.SetBoolToUserDefaults(!on, MusicOffKey);
    }

    public static bool getSFXSwitchSetting()
    {
        return !Common.BoolFromUserDefaults(SFXOffKey);
    }

    public static void setSFXSwitchSetting(bool on)
    {
        Common.SetBoolToUserDefaults(!on, SFXOffKey);
    }

    /// <summary>
    /// Turning music off stops the track playing.
    /// </summary>
    public static void configMusic()
    {
        AudioController.EnableMusic(getMusicSwitchSetting());
    }

    public static void configSFX()
    {
        AudioController.MuteSound(!getSFXSwitchSetting());
    }

    /// <summary>
    /// After the music switch changed: plays name when music is on, else stops the music.
    /// </summary>
    public static void replayMusicAfterSetting(string name)
    {
        if (getMusicSwitchSetting())
        {
            GameSoundManager.playMusic(name);
        }
        else
        {
            AudioController.StopMusic();
        }
    }
}
