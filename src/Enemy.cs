/*
 * Drives one pooled enemy. Awake looks up its stats and behaviour script by _id, and each frame
 * the enemy turns toward the player, steers after it and runs the current behaviour state. A
 * behaviour line names a non-public method (S) and a duration (T); SetState finds the method by
 * reflection, and Update calls it every frame until the time runs out, then reads the next line in
 * a loop. On kill it shakes the camera, grants experience, may drop loot, plays an effect,
 * deactivates itself for reuse and tells EnemyManager.
 */
using System;
using System.Reflection;
using UnityEngine;

public class Enemy : EntityTransform
{
    private Player player;
    private EnemyManager manager;
    private Info _info;

    private float _speed;
    private float _angularSpeed;

    [SerializeField]
    private int _id = default;

    [SerializeField]
    private ScriptableInfo _enemies = default;

    [SerializeField]
    private Entity _entity = default;

    [SerializeField]
    private Weapon _weapon;

    [Header("Loot")]

    [SerializeField]
    private ItemType _itemType = default;

    [SerializeField, Range(0, 1)]
    private float _probability = default;

    private bool move = false;
    private float velocity = 0f;

    private float distance = 5.5f;
    private float avoidanceDistance = 5f;
    private float acceleration = 10f;
    private float speed = 5f;

    private Vector3 direction;

    [Header("Behaviour")]
    [SerializeField]
    private ScriptableInfo _behaviour = default;
    [SerializeField]
    private Info _behaviourStates;

    private float stateTime;

    private MethodInfo state;

    private bool firing = false;

    public int id
    {
        get { return _id; }
    }

    public Info info
    {
        get { return _info; }
    }

    private void Awake()
    {
        // Stats come from the "enemy" object keyed by the id as text. maxHealth is set only here,
        // while OnEnable calls _entity.Initialize on each activation.
        _info = _enemies.info.GetObject("enemy", _id.ToString());

        _speed = _info.Get<float>("speed");
        _angularSpeed = _info.Get<float>("angularSpeed");
        _entity.maxHealth = _info.Get<float>("health");

        AwakeBehaviour();
    }

    private void OnEnable()
    {
        // Zero time makes the first Update after each reuse read a fresh behaviour line.
        stateTime = 0f;

        _entity.Initialize();

        // Handlers are added here and removed in OnDisable, so repeated enable cycles do not stack
        // them.
        _entity.onKill += OnKill;
        _entity.onHit += OnHit;
    }

    private void OnDisable()
    {
        _entity.onKill -= OnKill;
        _entity.onHit -= OnHit;
    }

    private void Start()
    {
        manager = Game.Get<EnemyManager>();
        player = Game.Get<Player>();
    }

    private void Update()
    {
        Aim();
        Move();

        // With no state or an expired one, a line is read and its state runs from the next frame.
        // A line with no state name is skipped, and the following line is tried on the next frame.
        if (state == null) 
        { 
            ReadBehaviourLine();
        }
        else if (stateTime == 0f)
        { 
            ReadBehaviourLine();
        }
        else
        { 
            // Runs the named method with no arguments. A name that matches no non-public instance
            // method leaves state null, so the next frame reads another line.
            state.Invoke(this, null);
            UpdateTime();
        }
    }

    private void OnKill()
    {
        Game.Get<CameraRoot>().Shake();
        player.Exp(_info.Get<int>("exp"));

        SpawnItem();

        FX fx = Game.Get<FX>();
        fx.DestroyEmit(50, position, _entity.colors);
        SetActive(false);
        manager.EnemyKilled();
    }

    private void OnHit()
    {
    }

    private void SpawnItem()
    {
        // Random.value lies in 0 to 1, so with _probability 0.3 about 30 percent of kills drop an
        // item. No drop happens when the world has no pool for the type.
        if (UnityEngine.Random.value > _probability) { return; }

        World world = Game.Get<World>();
        Pool pool = world.GetItemPool(_itemType);
        if (pool == null) { return; }

        pool.Get<Item>(position);
    }

    #region MOVEMENT

    private void Move()
    {
        // Closes in only while not firing and while SqrMagGreater reports the player beyond
        // distance.
        move = !firing && SqrMagGreater(player.position, distance);
        direction = (player.position - position).normalized;

        // An obstacle within avoidanceDistance along the heading adds its surface normal, which
        // bends the path away. Zeroing y keeps movement on the ground plane.
        if (Physics.Raycast(position, direction, out RaycastHit hit, avoidanceDistance))
        {
            direction += hit.normal;
        }
        direction.y = 0;

        float target = move ? speed : 0f;
        // Velocity eases toward speed or 0. For example, starting from 0 with acceleration 10 at
        // 60 fps, it rises about 0.17 per frame and reaches 5 after 0.5 s.
        velocity = Mathf.MoveTowards(velocity, target, Time.deltaTime * acceleration);

        Lerp(position + direction, velocity);
    }
    #endregion

    #region BEHAVIOUR

    private void AwakeBehaviour()
    {
        _behaviourStates = _behaviour.GetObject<int>("enemy", _id);
    }

    private void ReadBehaviourLine()
    {
        string line = _behaviourStates.GetLine(LineOption.IncrementLoop);
        string stateName = _behaviourStates.GetFromLine<string>(line, "S");

        if (string.IsNullOrEmpty(stateName)) { return; }

        float time = _behaviourStates.GetFromLine<float>(line, "T");

        SetState(stateName, time);
    }

    private void SetState(string name, float time)
    {
        Type type = GetType();

        this.stateTime = time;

        // Only non-public instance methods such as Fire, Wait and Initialize are found; a public
        // name in the script never matches.
        const BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.NonPublic;

        this.state = type.GetMethod(name, bindingFlags);
    }

    private bool Initialize()
    {
        Vector3 origin = Vector3.zero;

        if (SqrMagGreater(origin, 10f))
        {
            Lerp(origin - position, _speed);
            Slerp(origin, _angularSpeed);
            return false;
        }

        return true;
    }

    private void Aim()
    {
        Slerp(player.position, _angularSpeed);
    }

    private void Fire()
    {
        // firing stays true until a Wait state clears it, and Move halts the approach in the
        // meantime.
        firing = true;
        _weapon.Fire();
    }

    private void Wait()
    {
        firing = false;
        Aim();
    }

    private void UpdateTime()
    {
        // Clamped at 0 so the equality check in Update sees the expiry.
        stateTime = Math.Max(0f, stateTime - Time.deltaTime);
    }

    #endregion
}
