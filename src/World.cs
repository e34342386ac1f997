/*
 * Registers this object with Game while it exists. On Retry it reloads the active scene through
 * LoadingUI, and it also maps an ItemType to its pickup pool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class World : MonoBehaviour
{
    private delegate void Restart();
    private Restart restart;

    [Header("Pools")]
    [SerializeField]    private Pool _healthPool;
    [SerializeField]    private Pool _expPool;
    [SerializeField]    private Pool _powerupPool;

    public string levelName{   get {     return SceneManager.GetActiveScene().name; }}

   
    private void Awake()
    {
        Game.Add(this);
    }

    private void OnDestroy()
    {
        Game.Remove(this);
    }

    public void Retry()
    {
        LoadingUI loading = Game.Get<LoadingUI>();
        loading.Load(levelName);
    }

    public Pool GetItemPool(ItemType itemType)
    {
        // Shield maps to the powerup pool, while None and any other value return null, so callers
        // have to handle a missing pool.
        switch (itemType)
        {
            case ItemType.Health:       return _healthPool;
            case ItemType.Experience:   return _expPool;
            case ItemType.Shield:       return _powerupPool;
        }

        return null;
    }
}
