/*
 * Holds two shared particle systems and registers with Game so other scripts can reach it through
 * Game.Get<FX>(). Every call moves the shared system to the given position before emitting or
 * playing.
 */
using UnityEngine;
using UnityEngine.UI;

public class FX : MonoBehaviour
{
    [SerializeField] private ParticleSystem _destroy;
    [SerializeField] private ParticleSystem _explosion;
    [Header("Materials")]
    [SerializeField] private Material _spriteMat;


    private void Awake()
    {
        Game.Add(this);
    }
    private void OnDestroy()
    {
        Game.Remove(this);
    }

    public void DestroyEmit(int emit, Vector3 position, Material material)
    {
        _destroy.transform.position = position;
        ParticleSystem.MainModule main = _destroy.main;
        // Setting white here replaces any random gradient left by the color-array overload, which
        // shares the same system.
        main.startColor = Color.white;
        _destroy.GetComponent<Renderer>().material = material;
        _destroy.Emit(emit);
    }

    public void DestroyEmit(int emit, Vector3 position, Color[] colors)
    {
        _destroy.transform.position = position;
        _destroy.GetComponent<Renderer>().material = _spriteMat;
        Gradient gradient = new Gradient();
        gradient.mode = GradientMode.Fixed;
        GradientColorKey[] colorkey = new GradientColorKey[colors.Length];
        GradientAlphaKey[] alphakey = new GradientAlphaKey[colors.Length];
        for (int i = 0; i < colors.Length; i++)
        {
            // Keys sit at (i+1)/n, so three colors get keys at 1/3, 2/3 and 1. In Fixed mode each
            // color fills the span ending at its key, giving the colors equal shares.
            float time = (i + 1) / (float)colors.Length;
            colorkey[i] = new GradientColorKey(colors[i], time);
            alphakey[i] = new GradientAlphaKey(1.0f, time);
        }
        gradient.SetKeys(colorkey, alphakey);
        ParticleSystem.MainModule main = _destroy.main;
        // RandomColor samples the gradient at a random time for each particle, so each particle
        // takes one of the given colors.
        main.startColor = new ParticleSystem.MinMaxGradient()
        {
            mode = ParticleSystemGradientMode.RandomColor,
            gradientMin = gradient,
            gradientMax = gradient
        };
        _destroy.Emit(emit);
    }

    public void ExplosionPlay(Vector3 position)
    {
        _explosion.transform.position = position;
        _explosion.Play();
    }
}
