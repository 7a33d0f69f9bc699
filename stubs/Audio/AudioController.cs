// Stand-in for the ClockStone Audio Toolkit (AudioController): plays nothing; it keeps the music playing and the switches, and logs each request ("music: play X").
using UnityEngine;

/// <summary>
/// The toolkit's static front. Music is one track at a time; sound effects are logged unless
/// sound is muted.
/// </summary>
public static class AudioController {
    private static bool _musicEnabled = true;

    /// <summary>The music track playing, null when none (stand-in state).</summary>
    public static string playingMusic { get; private set; }

    /// <summary>Sound effect mute (stand-in state).</summary>
    public static bool soundMuted { get; private set; }

    public static void PlayMusic(string audioID, float volume, float delay) {
        if (!_musicEnabled) {
            Debug.Log("music: disabled, not playing " + audioID);
            return;
        }
        playingMusic = audioID;
        Debug.Log("music: play " + audioID);
    }

    public static void StopMusic() {
        if (playingMusic != null) {
            Debug.Log("music: stop " + playingMusic);
        }
        playingMusic = null;
    }

    public static void Play(string audioID, float volume) {
        if (soundMuted) {
            return;
        }
        Debug.Log("sfx: play " + audioID);
    }

    /// <summary>Disabling music stops the track playing.</summary>
    public static void EnableMusic(bool enabled) {
        _musicEnabled = enabled;
        if (!enabled) {
            StopMusic();
        }
    }

    public static void MuteSound(bool mute) {
        soundMuted = mute;
        Debug.Log(mute ? "sfx: muted" : "sfx: on");
    }
}
