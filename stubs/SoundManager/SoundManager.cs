// Stand-in for the audio plug-in's SoundManager: it plays nothing; it keeps the volume, the music that is playing and
// the effects that were played, so that the start program and the tests can see them.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum SoundDuckingSetting { DoNotDuck }

public static class SoundManager
{
    public static float Volume { get; private set; } = 1;
    /// <summary>The connection (music) playing, or null once stopped.</summary>
    public static string Music { get; private set; }
    public static readonly List<string> Played = new List<string>();

    public static AudioClip Load(string clipName) => new AudioClip { name = clipName };

    public static void PlaySFX(AudioClip clip, bool looping = false, float delay = 0, float volume = float.MaxValue, float pitch = float.MaxValue,
        Vector3 location = default, Action<AudioClip> runOnEndFunction = null, SoundDuckingSetting duckingSetting = SoundDuckingSetting.DoNotDuck)
    {
        Played.Add(clip.name);
    }

    public static void PlayConnection(string levelName) => Music = levelName;
    public static void StopMusic() => Music = null;
    public static void SetVolume(float setTo) => Volume = setTo;
}
