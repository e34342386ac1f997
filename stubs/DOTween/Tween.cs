// Stand-in for the tweening library: shakes a transform with random offsets within the strength
// on the engine's frames, then puts it back and calls OnComplete.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        private static readonly List<Tween> _active = new List<Tween>();

        private readonly Transform _target;
        private readonly bool _scale;
        private readonly float _duration;
        private readonly float _strength;
        private readonly bool _fadeOut;
        private readonly Vector3 _origin;
        private float _elapsed;
        private TweenCallback _onComplete;

        internal Tween(Transform target, bool scale, float duration, float strength, bool fadeOut)
        {
            _target = target;
            _scale = scale;
            _duration = duration;
            _strength = strength;
            _fadeOut = fadeOut;
            Tween running = _active.Find(t => t._target == target && t._scale == scale);
            _origin = running != null ? running._origin : (scale ? target.localScale : target.localPosition);
            _active.Add(this);
        }

        public Tween OnComplete(TweenCallback action)
        {
            _onComplete = action;
            return this;
        }

        internal static void StepAll()
        {
            foreach (Tween t in _active.ToArray())
            {
                t.Step();
            }
        }

        private void Step()
        {
            if (!_target)
            {
                _active.Remove(this);
                return;
            }
            _elapsed += Time.deltaTime;
            Vector3 value = _origin;
            if (_elapsed < _duration)
            {
                float fade = _fadeOut ? 1f - _elapsed / _duration : 1f;
                value += Random.insideUnitSphere * _strength * fade;
            }
            if (_scale)
            {
                _target.localScale = value;
            }
            else
            {
                _target.localPosition = value;
            }
            if (_elapsed >= _duration)
            {
                _active.Remove(this);
                if (_onComplete != null)
                {
                    _onComplete();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return new Tween(target, false, duration, strength, fadeOut);
        }

        public static Tween DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return new Tween(target, true, duration, strength, fadeOut);
        }
    }
}
