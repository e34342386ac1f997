/*
 * A pickup that drifts left with a random spin and turns itself off after 20 seconds, or as soon
 * as a collider tagged "Player" enters its trigger. On pickup it reports its ItemType to the
 * PlayerItemEvents taken from Game, has FX emit 20 particles with _destroyMaterial at its
 * position, and plays _clip if one is set. OnEnable resets the life timer and the spin, so each
 * activation starts fresh.
 */
using UnityEngine;

public class Item : EntityTransform
{
    private PlayerItemEvents _events;
    private float _lifeTime = 20.0f, _life;
    [SerializeField]
    private ItemType _itemType;

    #region Entity

    [SerializeField]
    private Entity _entity;
    [SerializeField]
    private AudioClip _clip;
    [SerializeField]
    private RandomTransform _randTransform;
    [SerializeField]
    private Material _destroyMaterial;
    private float _speed = 2.5f;

    #endregion

    private void OnEnable()
    {
        _life = _lifeTime;
        _randTransform.SetRandRotation();
        _randTransform.SetTorque();
        _randTransform.PushStop();
    }

    private void Start()
    {
        _events = Game.Get<PlayerItemEvents>();
    }

    private void Update()
    {
        // The clamp at zero lets the exact check below fire once life runs out.
        _life = Mathf.Max(0.0f, _life - Time.deltaTime);
        position += Vector3.left * Time.deltaTime * _speed;
        if(_life == 0.0f)
        {
            Die();
        }
    }

    private void FixedUpdate()
    {
        _randTransform.UpdateTorque();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
            return;

        _events.PickupItem(_itemType);

        FX fx = Game.Get<FX>();
        fx.DestroyEmit(20, position, _destroyMaterial);

        if(null != _clip)
        {
            AudioSystem.PlaySFXOneShot(_clip);
        }

        SetActive(false);
    }

    private void Die()
    {
        SetActive(false);
    }
}
