/*
 * One emitter of a weapon. When fireRate is above zero, Fire emits a burst of emit particles at
 * most once per fireRate seconds. Otherwise it starts the ParticleSystem playing. Update counts
 * _timer down to zero each frame, and the timer gates the burst and the optional one-shot sound.
 * FormerlySerializedAs keeps values that were saved under _fireRate and _emit.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class WeaponSystem : MonoBehaviour
{
    protected float _timer;
    [FormerlySerializedAs("_fireRate")]
    public float fireRate;
    [FormerlySerializedAs("_emit")]
    public int emit;
    [SerializeField]
    protected ParticleSystem _system;
    [SerializeField]
    protected AudioClip _clip;

    private void Update()
    {
        _timer = Mathf.Max(0.0f, _timer - Time.deltaTime);
    }

    public void Fire()
    {
        if (fireRate > 0.0f)
        {
            Emissions();
        }
        else
        {
            Play();
        }
    }

    private void Emissions()
    {
        if (_timer > 0.0f)
            return;

        _system.Emit(emit);
        // With fireRate 0.25, calling Fire every frame emits at most four bursts per second.
        _timer = fireRate;

        if (null == _clip)
            return;

        AudioSystem.PlaySFXOneShot(_clip);
    }

    private void Play()
    {
        _system.Play();

        if (_timer > 0.0f)
            return;

        // On this path fireRate is zero or below, so _timer is never positive and the clip plays
        // on every Fire call.
        _timer = fireRate;

        if (null == _clip)
            return;

        AudioSystem.PlaySFXOneShot(_clip);
    }
}
