/*
 * Tracks health and shields for a game object, sends damage through the shield before health, and
 * on each hit plays an optional audio clip and invokes the matching callback. Start caches each
 * material's color, Blink tints the materials red in a coroutine and then restores those cached
 * colors, and OnEnable reapplies them. Initialize has to run first so that alive is true and
 * health is full, or the kill path never fires.
 */
using System;
using System.Collections;
using UnityEngine.Serialization;
using UnityEngine;

/*
 * The Entity class acts as a Game Object that can take damage and die.
 * Also has Health and Shields, can Hit and Gain them, plays Audio when hit or killed and blinks when damaged
 */
public class Entity : MonoBehaviour
{
    public EntityCallback onKill = null;

    public EntityCallback onHit = null;

    public EntityCallback onShieldHit = null;

    /// <summary>
    /// Guards Hit so that Kill and onKill run once per life, and it stays false until Initialize is
    /// called.
    /// </summary>
    public bool alive = false;

    public Color[] colors;

    [Header("Main")]
    public AudioClip _killClip;
    public AudioClip _hitClip;
    public AudioClip _shieldHit;

    [Header("Stats")]
    public float _force;

    [Space]
    [FormerlySerializedAs("_health")]
    public float health;

    [FormerlySerializedAs("_maxHealth")]
    public float maxHealth;

    [FormerlySerializedAs("_shield")]
    public float shield;

    [FormerlySerializedAs("_maxShield")]
    public float maxShield;

    [Header("Blink")]
    [SerializeField]
    public Renderer _renderer;

    protected bool _blinking;
    protected Coroutine _blink;

    protected int _blinkTimes = 1;
    protected float _blinkWait = 0.1f;


    public delegate void EntityCallback();

    private void OnEnable()
    {
        InitializeBlink();
    }

    private void Start()
    {
        colors = GetRendererColors();
    }

    private void OnDestroy()
    {
        onHit = null;
        onKill = null;
        onShieldHit = null;
    }

    public void Initialize()
    {
        health = maxHealth;
        shield = 0;
        alive = true;
    }

    public void Initialize(Action action)
    {
        Initialize();
        action();
    }

    public void Hit(float damage)
    {
        if (shield > 0)
        {
            shield = Mathf.Max(0, shield - damage);
            ShieldHit();
        }

        // A shield that drains to zero does not soften the blow: shield 5 and damage 8 leave
        // shield 0 and then still take the full 8 from health.
        if (shield > 0)
            return;

        health = Mathf.Max(0, health - damage);

        // Once alive is false, further hits at zero health take the else branch, which plays the
        // hit clip and blinks again instead of killing.
        if (health == 0 && alive)
        {
            Hit();
            Kill();
            alive = false;

            return;
        }
        else
        {
            Hit();
            Blink();
        }
    }

    public void ShieldHit()
    {
        if (null != _shieldHit)
        {
            AudioSystem.PlaySFXOneShot(_shieldHit);
        }

        if (onShieldHit != null)
            onShieldHit();
    }

    public void Hit()
    {
        if (null != _hitClip)
        {
            AudioSystem.PlaySFXOneShot(_hitClip);
        }

        if (onHit != null)
            onHit();
    }

    public void Kill()
    {
        if (null != _killClip)
        {
            AudioSystem.PlaySFXOneShot(_killClip);
        }

        if (onKill != null)
            onKill();
    }

    public void Heal(float value)
    {
        health = Mathf.Min(maxHealth, health + value);
    }

    public void Shield(float value)
    {
        shield = Mathf.Min(maxShield, shield + value);
    }

    protected void Blink()
    {
        // Stopping the running blink first keeps two coroutines from writing material colors at
        // the same time.
        if(_blinking)
        {
            StopCoroutine(_blink);
        }

        // Unity cannot start a coroutine on an inactive object, so the blink is skipped there.
        if (!gameObject.activeInHierarchy)
            return;

        _blink = StartCoroutine(IEBlink());
    }

    protected IEnumerator IEBlink()
    {
        _blinking = true;

        for (int i = 0; i < _blinkTimes; i++)
        {
            for (int a = 0; a < _renderer.materials.Length; a++)
            {
                _renderer.materials[a].color = Color.red;
            }

            yield return new WaitForSeconds(_blinkWait);
        }

        // Restores only as many materials as colors holds, so it relies on the material count
        // matching what Start cached.
        for (int j = 0; j < colors.Length; j++)
        {
            _renderer.materials[j].color = colors[j];
        }

        _blinking = false;
    }

    public void InitializeBlink()
    {
        // On the first enable, OnEnable runs before Start has filled colors, so this returns
        // early. Later enables put back colors that a blink interrupted by disabling left red.
        if (colors == null || colors.Length == 0)
            return;

        for (int i = 0; i < _renderer.materials.Length; i++)
        {
            _renderer.materials[i].color = colors[i];
        }
    }

    [ContextMenu("Find Renderers")]
    void FindRenderers()
    {
        _renderer = GetComponentInChildren<MeshRenderer>();
    }

    public Color[] GetRendererColors() //generate an array of colors with each "material" on This Entity's renderer's color
    {
        if (null == _renderer)
        {
            return null;
        }

        Color[] colors = new Color[_renderer.materials.Length];

        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = _renderer.materials[i].color;
        }

        return colors;
    }


}
