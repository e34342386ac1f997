/*
 * Links an enemy Entity to the shared boss health bar in GameplayMainUI. Enabling shows the bar
 * and fills it from the current health, each hit refreshes it, and the kill hides the bar and
 * destroys the boss object.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{
    private StatsUI bar;

    [SerializeField]
    private Entity _entity = default;

    private void OnEnable()
    {

        _entity.onHit += OnHit;
        _entity.onKill += OnKill;

        GameplayMainUI mainUI = Game.Get<GameplayMainUI>();
        mainUI.ActiveBossBar(true);
        bar = mainUI.bossBar;
        // Fraction of health left; for example, 30 of 120 gives 0.25.
        bar.value = _entity.health / (_entity.maxHealth);
        bar.SetText(_entity.health, _entity.maxHealth);
    }

    private void OnDisable()
    {
        _entity.onHit -= OnHit;
        _entity.onKill -= OnKill;
    }

    private void OnKill()
    {
        GameplayMainUI mainUI = Game.Get<GameplayMainUI>();
        mainUI.ActiveBossBar(false);

        Destroy(gameObject);
    }
    private void OnHit()
    {
        bar.value = _entity.health / (_entity.maxHealth);
        bar.SetText(_entity.health, _entity.maxHealth);
    }
}
