/*
 * Keeps one AudioSource per AudioType on this GameObject, created on first use; the volume setters
 * and pause/resume act on that source.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : ISSingleton<SoundManager>
{
    private readonly Dictionary<AudioType, AudioSource> sources = new Dictionary<AudioType, AudioSource>();

    public float globalMusicVolume
    {
        set { GetSource(AudioType.Music).volume = value; }
    }

    public float globalSoundsVolume
    {
        set { GetSource(AudioType.Sound).volume = value; }
    }

    public void PauseAll(AudioType type)
    {
        GetSource(type).Pause();
    }

    public void ResumeAll(AudioType type)
    {
        GetSource(type).UnPause();
    }

    private AudioSource GetSource(AudioType type)
    {
        // Any access, even setting a volume, creates the source for a type not seen before.
        if (!sources.ContainsKey(type))
            sources[type] = gameObject.AddComponent<AudioSource>();
        return sources[type];
    }
}
