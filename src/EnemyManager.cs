/*
 * Runs endless enemy waves from the saved wave number. StartWave works out how many of each enemy
 * type a wave gets, or picks a boss wave. The Wave coroutine announces the wave and spawns from
 * pools at random spawner points, and EnemyKilled counts kills down and starts the next wave at
 * zero. Pools are matched to prefabs by child order: regular enemies come first in _enemiesPrefab
 * order, and boss pools follow. EndWave kills every enemy on the field and advances the wave even
 * if spawning had not finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    private EnemySpawner[] _spawners;
    private Pool[] _pool;

    [SerializeField]
    private Enemy[] _enemiesPrefab = default;

    [SerializeField]
    private Enemy[] _bossesPrefab = default;

    private GameplayMainUI mainUI;

    private int enemies;
    /// <summary>
    /// Enemies still waiting to spawn, per prefab index; SpawnEnemies counts these down.
    /// </summary>
    private int[] enemiesCount;
    private bool[] boss;

    public Enemy[] enemiesPrefabs
    {
        get { return _enemiesPrefab; }
    }

    private void Awake()
    {
        _spawners = GetComponentsInChildren<EnemySpawner>();
        _pool = GetComponentsInChildren<Pool>();
        // Makes sure a wave number exists before Start launches the first wave.
        InitializeWave();
        Game.Add(this);
    }

    private void OnDestroy()
    {
        Game.Remove(this);
    }

    private void Start()
    {
        mainUI = Game.Get<GameplayMainUI>();
        StartCoroutine(Wave());
    }

    public void EnemyKilled()
    {
        enemies--;
        mainUI.UpdateEnemies(enemies);

        // Reaching zero saves the next wave number and starts that wave.
        if (enemies == 0)
        {
            Data.wave++;
            StartCoroutine(Wave());
        }
    }

    public Enemy GetEnemy(int id) 
    {

        for (int i = 0; i < enemiesPrefabs.Length; i++)
        {
            if (enemiesPrefabs[i].id == id) { return enemiesPrefabs[i]; }
        }

        return null; 
    }

    private void InitializeWave()
    {
        if (Data.waveInitialized) { return; }
        Data.wave = 1;
        Data.waveInitialized = true;
    }

    private void StartWave()
    {
        // New arrays each wave. StartWave writes indexes 0 to 5 and boss index 0, so it needs at
        // least six enemy prefabs and one boss prefab.
        enemiesCount = new int[_enemiesPrefab.Length];
        boss = new bool[_bossesPrefab.Length];

        // Every 50th wave is a boss wave, for example wave 100.
        boss[0] = GetBoss(50);
        int bossIndex = GetBossIndex();

        if (bossIndex >= 0) 
        {
            // A boss wave counts only the boss and spawns no regular enemies.
            enemies = 1;
            return;
        }

        enemiesCount[0] = GetEnemyCount(1, 10);
        enemiesCount[1] = GetEnemyCount(2, 20);
        enemiesCount[2] = GetEnemyCount(5, 30);
        enemiesCount[3] = GetEnemyCount(10, 40);
        enemiesCount[4] = GetEnemyCount(25, 50);
        enemiesCount[5] = GetEnemyCount(50, 60);

        for (int i = 0; i < enemiesCount.Length; i++)
        {
            enemies += enemiesCount[i];
        }

    }

    #region COROUTINES
    private IEnumerator Wave()
    {
        StartWave();

        // Read again here because StartWave keeps its boss index local.
        int bossIndex = GetBossIndex();

        mainUI.UpdateWave(Data.wave);
        mainUI.UpdateEnemies(enemies);

        if (bossIndex >= 0) 
        {
            yield return new WaitForSeconds(2f);

            GameplayUI gameplayUI = Game.Get<GameplayUI>();
            gameplayUI.DisplayMessage("Boss Battle");

            int s = UnityEngine.Random.Range(0, _spawners.Length);
            Vector3 randPoint = _spawners[s].GetSpawnPosition();

            _pool[_enemiesPrefab.Length + bossIndex].Get(randPoint);
        }
        else
        {
            GameplayUI gameplayUI = Game.Get<GameplayUI>();
            gameplayUI.DisplayMessage("Enemies Incoming");

            yield return SpawnEnemies();
        }

    }

    private IEnumerator SpawnEnemies()
    {
        yield return new WaitForSeconds(2f);

        // Spawns from the highest index down, one enemy every 2 seconds, so the types with the
        // longest rates arrive first.
        for (int index = enemiesCount.Length - 1; index >= 0; index--)
        {
            while (enemiesCount[index] > 0)
            {
                int s = UnityEngine.Random.Range(0, _spawners.Length);
                Vector3 randPoint = _spawners[s].GetSpawnPosition();

                _pool[index].Get(randPoint);
                enemiesCount[index]--;

                yield return new WaitForSeconds(2f);
            }
        }
    }
    #endregion

    #region CALCULATIONS
    private bool GetBoss(int rate)
    {
        return Data.wave % rate == 0;
    }

    private int GetBossIndex()
    {
        for (int i = 0; i < boss.Length; i++)
        {
            if (boss[i]) { return i; }
        }

        return -1;
    }

    /// <summary>
    /// Replays waves 1 up to the current one: each multiple of remove zeroes the count, then each
    /// multiple of rate adds one. With rate 1 and remove 10, wave 9 gives 9, wave 10 gives 1 and
    /// wave 13 gives 4.
    /// </summary>
    private int GetEnemyCount(int rate, int remove)
    {
        int result = 0;

        for (int wave = 1; wave < Data.wave + 1; wave++)
        {
            if (wave % remove == 0) { result = 0; }

            if (wave % rate == 0)
            {
                result++;
            }
        }

        return result;
    }
    #endregion

    public void EndWave()
    {
        // Stops spawning and any wave start still in progress before the field is cleared.
        StopAllCoroutines();

        int wave = Data.wave;
        // FindObjectsOfType returns only active objects, so pooled enemies already killed are not
        // hit again.
        Enemy[] enemies = FindObjectsOfType<Enemy>();
        Entity entity = null;
        for (int i = 0; i < enemies.Length; i++)
        {
            entity = enemies[i].GetComponentInChildren<Entity>();
            entity.Hit(entity.maxHealth);
        }

        // When no enemy was still waiting to spawn, the last kill has already started the next
        // wave through EnemyKilled.
        if (Data.wave != wave) { return; }

        for (int i = 0; i < enemiesCount.Length; i++)
        {
            enemiesCount[i] = 0;
        }
        // Reset before Wave runs because StartWave adds to enemies rather than assigning it.
        this.enemies = 0;
        Data.wave++;

        mainUI.UpdateWave(Data.wave);
        mainUI.UpdateEnemies(this.enemies);

        StartCoroutine(Wave());
    }
}
