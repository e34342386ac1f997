// Stand-in for the engine's rendering types: nothing is drawn, the state is only kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

        /// <summary>Stand-in extra (the engine builds materials from shaders): a white material.</summary>
        public Material(string name)
        {
            this.name = name;
            _colors["_Color"] = Color.white;
        }

        public Material(Material source)
        {
            name = source.name;
            foreach (KeyValuePair<string, Color> pair in source._colors)
            {
                _colors[pair.Key] = pair.Value;
            }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string name, Color value)
        {
            _colors[name] = value;
        }

        public Color GetColor(string name)
        {
            Color value;
            return _colors.TryGetValue(name, out value) ? value : default(Color);
        }
    }

    public class Renderer : Component
    {
        private bool _enabled = true;
        private Material[] _materials = new Material[0];
        [NonSerialized] private List<Material> _owned = new List<Material>();

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])_materials.Clone(); }
            set
            {
                _materials = value == null ? new Material[0] : (Material[])value.Clone();
            }
        }

        /// <summary>
        /// Per-renderer copies of the materials: each shared one is replaced by a copy at the first
        /// access, and later accesses return the same copies.
        /// </summary>
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < _materials.Length; i++)
                {
                    Material m = _materials[i];
                    if (!ReferenceEquals(m, null) && !_owned.Exists(o => ReferenceEquals(o, m)))
                    {
                        Material copy = new Material(m);
                        copy.name = m.name + " (Instance)";
                        _materials[i] = copy;
                        _owned.Add(copy);
                    }
                }
                return (Material[])_materials.Clone();
            }
        }

        public Material material
        {
            get
            {
                Material[] all = materials;
                return all.Length > 0 ? all[0] : null;
            }
            set { SetFirst(value); }
        }

        private void SetFirst(Material value)
        {
            if (_materials.Length == 0)
            {
                _materials = new Material[1];
            }
            _materials[0] = value;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] _positions = new Vector3[] { Vector3.zero, Vector3.forward };

        public Color startColor = Color.white;
        public Color endColor = Color.white;

        public int positionCount
        {
            get { return _positions.Length; }
            set { Array.Resize(ref _positions, Math.Max(0, value)); }
        }

        /// <summary>
        /// An index outside positionCount throws IndexOutOfRangeException here, where Unity logs an
        /// error instead.
        /// </summary>
        public void SetPosition(int index, Vector3 position)
        {
            _positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return _positions[index];
        }

        /// <summary>Sets as many points as positionCount holds; the count does not change.</summary>
        public void SetPositions(Vector3[] positions)
        {
            Array.Copy(positions, _positions, Math.Min(positions.Length, _positions.Length));
        }
    }

    public enum ParticleSystemGradientMode
    {
        Color,
        RandomColor
    }

    public class ParticleSystem : Component
    {
        private MinMaxGradient _startColor = Color.white;
        [NonSerialized] private bool _isPlaying;

        /// <summary>Stand-in extra: particles emitted so far, read by the host.</summary>
        [NonSerialized] public int emitted;
        /// <summary>Stand-in extra: calls of Play so far, read by the host.</summary>
        [NonSerialized] public int plays;

        public bool isPlaying { get { return _isPlaying; } }

        public MainModule main { get { return new MainModule(this); } }

        public void Emit(int count)
        {
            emitted += count;
        }

        public void Play()
        {
            // Once set, isPlaying stays true here; in Unity it turns false when a non-looping
            // system has finished.
            _isPlaying = true;
            plays++;
        }

        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            public MinMaxGradient startColor
            {
                get { return _system._startColor; }
                set { _system._startColor = value; }
            }
        }

        [Serializable]
        public struct MinMaxGradient
        {
            private ParticleSystemGradientMode _mode;
            private Gradient _gradientMin;
            private Gradient _gradientMax;

            /// <summary>
            /// The color argument is dropped here, while Unity's MinMaxGradient stores it and
            /// returns it from its color property.
            /// </summary>
            public MinMaxGradient(Color color)
            {
                _mode = ParticleSystemGradientMode.Color;
                _gradientMin = null;
                _gradientMax = null;
            }

            public ParticleSystemGradientMode mode { get { return _mode; } set { _mode = value; } }
            public Gradient gradientMin { get { return _gradientMin; } set { _gradientMin = value; } }
            public Gradient gradientMax { get { return _gradientMax; } set { _gradientMax = value; } }

            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient(color);
            }
        }
    }

    public enum GradientMode
    {
        Blend,
        Fixed
    }

    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time)
        {
            color = col;
            this.time = time;
        }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time)
        {
            this.alpha = alpha;
            this.time = time;
        }
    }

    [Serializable]
    public class Gradient
    {
        private GradientColorKey[] _colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        private GradientAlphaKey[] _alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public GradientMode mode = GradientMode.Blend;

        public GradientColorKey[] colorKeys
        {
            get { return (GradientColorKey[])_colorKeys.Clone(); }
            set { _colorKeys = Sorted(value, k => k.time); }
        }

        public GradientAlphaKey[] alphaKeys
        {
            get { return (GradientAlphaKey[])_alphaKeys.Clone(); }
            set { _alphaKeys = Sorted(value, k => k.time); }
        }

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }

        private static T[] Sorted<T>(T[] keys, Func<T, float> timeOf)
        {
            T[] copy = keys == null ? new T[0] : (T[])keys.Clone();
            Array.Sort(copy, (x, y) => timeOf(x).CompareTo(timeOf(y)));
            return copy;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080, unlike Unity, which reports the real window or
        /// display size; every Camera screen conversion depends on it.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        /// <summary>Screen point in pixels; z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * ToLocal(position, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 direction = orthographic ? transform.rotation * Vector3.forward : origin - transform.position;
            return new Ray(origin, direction);
        }

        private Vector3 ToLocal(Vector3 screen, float depth)
        {
            float pixelWidth = rect.width * Screen.width;
            float pixelHeight = rect.height * Screen.height;
            float vx = (screen.x - rect.x * Screen.width) / pixelWidth * 2f - 1f;
            float vy = (screen.y - rect.y * Screen.height) / pixelHeight * 2f - 1f;
            float halfHeight = orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float halfWidth = halfHeight * pixelWidth / pixelHeight;
            return new Vector3(vx * halfWidth, vy * halfHeight, depth);
        }
    }

    public class Canvas : Behaviour
    {
        public float planeDistance = 100f;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.212f, 0.227f, 0.259f, 1f);
    }

    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
