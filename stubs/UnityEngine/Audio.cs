// Stand-in for the engine's audio: no sound device, clips are silent and sources only keep time.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private int _samples;
        private int _frequency;

        private AudioClip()
        {
        }

        public float length { get { return _frequency > 0 ? (float)_samples / _frequency : 0f; } }

        /// <summary>A silent clip of lengthSamples / frequency seconds.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip._samples = lengthSamples;
            clip._frequency = frequency;
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        private float _volume = 1f;

        public AudioClip clip;
        public float pitch = 1f;
        public bool loop;

        /// <summary>Stand-in extra: the clip of the latest Play or PlayOneShot, read by the host.</summary>
        [NonSerialized] public AudioClip lastPlayed;

        [NonSerialized] private bool _playing;
        [NonSerialized] private float _playEnd;
        [NonSerialized] private float _oneShotEnd = float.NegativeInfinity;

        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        /// <summary>
        /// True until the clip of Play has lasted its length (or until Stop when looping), and until
        /// the latest one-shot has lasted its length, in unscaled time.
        /// </summary>
        public bool isPlaying
        {
            get
            {
                if (!Active())
                {
                    return false;
                }
                float now = Time.unscaledTime;
                return (_playing && (loop || now < _playEnd)) || now < _oneShotEnd;
            }
        }

        public void Play()
        {
            if (!Active() || clip == null)
            {
                return;
            }
            _playing = true;
            _playEnd = Time.unscaledTime + clip.length;
            lastPlayed = clip;
        }

        public void Stop()
        {
            _playing = false;
            _oneShotEnd = float.NegativeInfinity;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!Active() || clip == null)
            {
                return;
            }
            _oneShotEnd = Mathf.Max(_oneShotEnd, Time.unscaledTime + clip.length);
            lastPlayed = clip;
        }

        private bool Active()
        {
            return enabled && gameObject != null && gameObject.activeInHierarchy;
        }

        // A source that is disabled or deactivated stops, as the engine's does.
        private void OnDisable()
        {
            Stop();
        }
    }
}
