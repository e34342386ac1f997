/*
 * Keeps one persistent pool of AudioPoints built from the same prefab: a music point under
 * musicParent and SFX points under sfxParent. The first instance registers with Game and survives
 * scene loads, and later copies destroy themselves in Awake. The static play methods go through
 * the stored instance, so they need a surviving instance that has run Awake. Get reuses the first
 * idle SFX child and grows the pool when all are busy. The Update methods push changed saved
 * volumes to the points.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioSystem : MonoBehaviour
{
    private static AudioSystem instance;

    [SerializeField]
    private int startAmount = default;

    [SerializeField]
    private GameObject original = default;

    [SerializeField]
    private Transform musicParent = default, sfxParent = default;

    private void Awake()
    {
        // An already registered system means this copy is a duplicate, so it is destroyed instead
        // of registering.
        instance = Game.Get<AudioSystem>();

        if (instance)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            Game.Add(this);
            DontDestroyOnLoad(gameObject);

            Initialize();
        }
    }

    private void OnDestroy()
    {
        // Only the registered instance unregisters, so destroying a duplicate leaves the live one
        // in Game.
        instance = Game.Get<AudioSystem>();

        if (instance && instance == this)
        {
            Game.Remove(this);
        }
    }

    private void Initialize()
    {
        // Creates one music point plus startAmount SFX points. With startAmount 0 the SFX pool
        // starts empty and Get creates points on demand.
        GameObject pointObject = Instantiate(original, musicParent);
        AudioPoint point = pointObject.GetComponent<AudioPoint>();
        point.type = AudioType.Music;
        point.SetDefaults();

        for (int i = 0; i < startAmount; i++)
        {
            pointObject = Instantiate(original, sfxParent);
            point = pointObject.GetComponent<AudioPoint>();
            point.type = AudioType.SFX;
            point.SetDefaults();
        }
    }

    public AudioPoint GetMusicPoint()
    {
        // Takes the first AudioPoint under musicParent, inactive ones included.
        return musicParent.GetComponentInChildren<AudioPoint>(true);
    }

    public AudioPoint[] GetSFXPoint()
    {
        return sfxParent.GetComponentsInChildren<AudioPoint>(true);
    }

    /// <summary>
    /// Scans in child order. If child A is playing and child B is idle, B is returned; if every
    /// child is playing, a new point is appended.
    /// </summary>
    public AudioPoint Get()
    {
        Transform child = null;
        AudioPoint point = null;

        for (int i = 0; i < sfxParent.childCount; i++)
        {
            child = sfxParent.GetChild(i);
            point = child.GetComponent<AudioPoint>();
            if (!point.isPlaying)
            {
                return point;
            }
        }

        return CreateNewSFXPoint();
    }

    public static void PlayMusic(AudioClip clip)
    {
        if (null == clip) { return; }

        AudioPoint point = instance.GetMusicPoint();
        // If the same clip is already assigned, it returns without restarting, so the track keeps
        // its place.
        if (clip == point.clip) { return; }

        point.Play(clip);
    }

    public static AudioPoint PlaySound(AudioClip clip)
    {
        AudioPoint point = instance.Get();
        // Loops the clip and returns the point so the caller can Stop it; until then Get skips
        // this point.
        point.Play(clip);
        return point;
    }

    public static void PlaySFXOneShot(AudioClip clip)
    {
        if (null == clip) { return; }

        AudioPoint point = instance.Get();
        point.PlayOneShot(clip);
    }

    public static void PlaySFXOneShot(Vector3 position, AudioClip clip)
    {
        AudioPoint point = instance.Get();
        point.position = position;
        point.PlayOneShot(clip);
    }

    public static void PlaySFXOneShot(AudioClip clip, float volume)
    {
        AudioPoint point = instance.Get();
        point.PlayOneShot(clip, volume);
    }

    private AudioPoint CreateNewSFXPoint()
    {
        // SetDefaults is not called here; Play and the one-clip PlayOneShot apply it when the new
        // point is used.
        GameObject pointObject = Instantiate(original, sfxParent);

        AudioPoint point = pointObject.GetComponent<AudioPoint>();
        point.type = AudioType.SFX;

        return point;
    }

    public static void UpdateMusicVolume()
    {
        AudioPoint point = instance.GetMusicPoint();
        // Writes straight to the music point's source, so a volume change is heard without
        // restarting the track.
        point.volume = Data.music;
    }

    public static void UpdateSFXVolume()
    {
        AudioPoint[] points = instance.GetSFXPoint();
        for (int i = 0; i < points.Length; i++)
        {
            // Idle points are skipped; they take the saved volume when they are played.
            if (!points[i].isPlaying)
            {
                continue;
            }

            // Only points still playing get the new saved SFX volume.
            points[i].volume = Data.sfx;
        }

    }
}
