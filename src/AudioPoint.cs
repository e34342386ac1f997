/*
 * Wraps one AudioSource so callers can play looping clips or one-shots on it. Play and the
 * one-clip PlayOneShot first reset the volume from the saved Data setting for the point's type and
 * set pitch to 1. The pitch and volume overloads set only that one value and leave the other as
 * the last call left it.
 */
using UnityEngine;

public class AudioPoint : EntityTransform
{
    public AudioType type;

    [SerializeField]
    private AudioSource _source = default;

    public bool isPlaying
    {
        get { return _source.isPlaying; }
    }

    public AudioClip clip
    {
        get { return _source.clip; }
    }

    public float volume
    {
        get { return _source.volume; }
        set { _source.volume = value; }
    }

    public float pitch
    {
        get { return _source.pitch; }
        set { _source.pitch = value; }
    }

    /// <summary>
    /// Loops the clip until Stop is called, and AudioSystem.Get looks for points by isPlaying, so a
    /// looping SFX point is never handed out again while it plays.
    /// </summary>
    public void Play(AudioClip clip)
    {
        SetDefaults();

        _source.clip = clip;
        _source.loop = true;
        _source.Play();
    }

    public void Stop()
    {
        _source.Stop();
    }

    public void PlayOneShot(AudioClip clip)
    {
        SetDefaults();

        _source.loop = false;
        _source.PlayOneShot(clip);
    }

    public void PlayOneShotPitch(AudioClip clip, float pitch)
    {
        _source.pitch = pitch;
        _source.loop = false;
        _source.PlayOneShot(clip);
    }

    public void PlayOneShot(AudioClip clip, float volume)
    {
        _source.volume = volume;
        _source.loop = false;
        _source.PlayOneShot(clip);
    }

    /// <summary>
    /// Types other than Music and SFX keep their current volume, and pitch is reset to 1 in every
    /// case.
    /// </summary>
    public void SetDefaults()
    {
        switch (type)
        {
            case AudioType.Music:
                _source.volume = Data.music;
                break;
            case AudioType.SFX:
                _source.volume = Data.sfx;
                break;
        }

        _source.pitch = 1f;
    }
}
