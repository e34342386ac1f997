/*
 * A meteor that lives for _lifeTime seconds, tumbling under random torque. It dies on timeout, on
 * any collision or when killed, and a kill also gives the player 10 experience. Dying deactivates
 * it so MeteoreManager can reuse it, and emits 25 particles.
 */
using UnityEngine;

public class Meteore : EntityTransform
{
    [SerializeField] private float _lifeTime;
    private float _lifeTimer;
    [SerializeField] private Entity _entity;
    [SerializeField] private Material _destroyMaterial;

    [SerializeField] private RandomTransform _randTransform;

    private void OnEnable()
    {
        _lifeTimer = _lifeTime;
        _entity.Initialize();
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps a re-enabled pooled meteor
        // from stacking handlers.
        _entity.onKill += Kill;
    }

    private void OnDisable()
    {
        _entity.onKill -= Kill;
    }

    private void Start()
    {
        _randTransform.SetRandSize();
        _randTransform.SetRandRotation();
        _randTransform.SetTorque();
    }
    private void Update()
    {
        _randTransform.UpdateTorque();

        _lifeTimer = Mathf.Max(0.0f, _lifeTimer - Time.deltaTime);
        if(_lifeTimer == 0.0f)
        {
            Die();
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        // Die runs before the lookup, so the meteor is removed even when it hits something without
        // an Entity.
        Die();
        Entity e = other.collider.GetComponent<Entity>();
        if(null == e)
        {
            return;
        }
        e.Hit(_entity._force);
    }
    private void Die()
    {
        _entity.InitializeBlink();
        SetActive(false);
        Game.Get<FX>().DestroyEmit(25, position, _destroyMaterial);
    }
    private void Kill()
    {
        Die();
        Player p = Game.Get<Player>();
        p.Exp(10.0f);
    }

    public void Push(Vector3 value)
    {
        _randTransform.PushStop();
        _randTransform.Push(value);
    }
}
