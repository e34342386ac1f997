/*
 * Spawns meteors along a line. OnEnable pre-creates five inactive copies of the prefab as
 * children; Update then counts down a random interval and, at zero, reuses the first inactive
 * child or instantiates a new one. Each spawn is placed at this object's x and y, with z random
 * within half of _size either side, and pushed along -x with a random force.
 */
using System;
using UnityEngine;

public class MeteoreManager : EntityTransform
{
    private World world;

    [Header("Main")]
    [SerializeField] private float _size;
    [SerializeField] private float _minForce;
    [SerializeField] private float _maxForce;

    [Header("Spawnpoint")]
    [SerializeField] private float _minSpawnTime;
    [SerializeField] private float _maxSpawnTime;
    [SerializeField] private GameObject _projectile;

    private float spawnTimer;
    private int startSpawn = 5;

    private void OnDrawGizmos()
    {
        if(null == world)
        {
            world = FindObjectOfType<World>();
        }
        Gizmos.color = Color.red;
        // The gizmo draws the spawn line as a box with zero width and height and a length of _size
        // along z.
        Gizmos.DrawWireCube(position, new Vector3(0.0f,0.0f,_size));
    }

    private void OnEnable()
    {
        StartSpawn();
        SetSpawnTimer();
    }

    private void Start()
    {
        world = Game.Get<World>();
    }
    private void Update()
    {
        UpdateSpawn();
    }

    private void SetSpawnTimer()
    {
        spawnTimer = UnityEngine.Random.Range(_minSpawnTime, _maxSpawnTime);
    }
    private void UpdateSpawn()
    {
        // The timer is clamped at zero so that the exact equality test below is reached.
        spawnTimer = Mathf.Max(0.0f, spawnTimer - Time.deltaTime);
        if( spawnTimer == 0.0f )
        {
            Spawn();
            SetSpawnTimer();
        }
    }

    private void StartSpawn()
    {
        GameObject p = null;
        for( int i = 0; i < startSpawn; i++)
        {
            p = Instantiate(_projectile, transform);
            p.SetActive(false);
        }
    }
    private void Spawn()
    {
        GameObject p = null;
        // The search stops at the first inactive child, and the pool grows only when every child
        // is active.
        for( int i = 0; i < transform.childCount; i++)
        {
            p = transform.GetChild(i).gameObject;
            if(p.activeInHierarchy)
            {
                continue;
            }
            ActiveProjectile(p);
            return;
        }
        p = Instantiate(_projectile, transform);
        ActiveProjectile(p);
    }
    private void ActiveProjectile(GameObject p)
    {
        float force = UnityEngine.Random.Range(_minForce, _maxForce);
        p.transform.position = GetSpawnpointPosition();
        p.SetActive(true);
        p.GetComponent<Meteore>().Push(Vector3.left * force);
    }
    private Vector3 GetSpawnpointPosition()
    {
        Vector3 p = Vector3.zero;
        p.x = position.x;
        p.y = position.y;
        float s = _size * 0.5f;
        // For _size 10, s is 5 and z falls in the range -5 to 5.
        p.z = UnityEngine.Random.Range(-s, s);
        return p;
    }
}
