/*
 * Plays whole combat scenarios in a loaded level. Each test drives the game through Play.Run
 * command strings (waits, sent messages and clicks), then checks what the HUD shows through
 * Play.Shown, which objects GameObject.Find still sees, and counters held in Data. Enemy fire is
 * simulated by sending OnParticleCollision from EnemyWeapon to Player rather than by real
 * particles. Shoot and Die build on each other: Shoot waits for the first wave, lowers the player
 * to 5 health and lands one shot, and Die adds the 1.1 s after which the death panel is open.
 */
using UnityEngine;
using Xunit;

public class CombatTests
{
    private const string EnemyShot = "send EnemyWeapon OnParticleCollision Player";

    [Fact]
    public void EnemyShotsTakeTheShieldThenHealthAndAHitBlinksTheShipRed()
    {
        Play.Level();
        Play.Run("wait 2.2");
        Game.Get<Player>().PickupItem(ItemType.Shield);
        Play.Run(EnemyShot);
        // Each enemy shot deals 5, so the picked-up shield of 20 drops to 15/20, a fill of 15 / 20
        // = 0.75.
        Assert.Equal("ShieldBar: fill 0.75", Play.Shown("ShieldBar"));
        Assert.Equal("ShieldBarText: text \"15/20\"", Play.Shown("ShieldBarText"));
        // Three more shots take the shield from 15 to 0, so the shield object is gone while health
        // is still untouched at 100/100.
        Play.Run(EnemyShot, EnemyShot, EnemyShot);
        Assert.Null(GameObject.Find("Shield"));
        Assert.Equal("HealthBarText: text \"100/100\"", Play.Shown("HealthBarText"));
        // The material is taken before the hit, and the blink must turn this same instance red
        // and, 0.2 s later, back to the default player colour.
        Material m = Play.Find<Renderer>("Player").material;
        Play.Run(EnemyShot);
        // With the shield gone the fifth shot reaches health: 100 - 5 = 95, a fill of 0.95.
        Assert.Equal("HealthBar: fill 0.95", Play.Shown("HealthBar"));
        Assert.Equal("HealthBarText: text \"95/100\"", Play.Shown("HealthBarText"));
        Assert.Equal(Color.red, m.color);
        Play.Run("wait 0.2");
        Assert.Equal(Assets.playerDefault.color, m.color);
    }

    [Fact]
    public void DeathExplodesHidesTheShipOpensTheDeathPanelAfterASecondAndEverySecondDeathShowsAnAd()
    {
        Play.Level();
        Shoot();
        Assert.True(Play.Find<ParticleSystem>("ExplosionFX").isPlaying);
        Assert.Null(GameObject.Find("Player"));
        // With the ship inactive, a further shot finds no receiver, and Play.Run reports that
        // instead of delivering it.
        Assert.Equal("no active object Player\n", Play.Run(EnemyShot));
        // The death panel is still hidden 0.9 s after death and shown by 1.1 s, and this first
        // death plays no video ad.
        Play.Run("wait 0.9");
        Assert.Null(GameObject.Find("DeadUI"));
        Assert.DoesNotContain("video", Play.Log(() => Play.Run("wait 0.2")));
        Assert.NotNull(GameObject.Find("DeadUI"));
        // Restart brings the ship back within 3 s. The second death then shows an ad, while the
        // third, after a return through the menu, does not.
        Play.Run("click DeadRestartButton", "wait 3");
        Assert.NotNull(GameObject.Find("Player"));
        Assert.Contains("Advertisement.Show: video", Play.Log(Die));
        Play.Run("click DeadMenuButton", "wait 3");
        Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Play.Run("click PlayButton", "wait 3");
        Assert.DoesNotContain("video", Play.Log(Die));
        Play.Run("click DeadLevelsButton", "wait 3");
        Assert.Equal("Mission Select", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WaveOneSpawnsOneEnemyAtASpawnerAndItsKillSavesAndStartsWaveTwo()
    {
        Play.Level();
        Assert.Equal("MessageText: text \"Enemies Incoming\"", Play.Shown("MessageText"));
        Assert.Equal("Wave: text \"1\"", Play.Shown("Wave"));
        Assert.Equal("Enemies: text \"1\"", Play.Shown("Enemies"));
        // At 1.8 s wave one has not spawned, so up to nine more frames are stepped until its enemy
        // appears. It must then be within 5 units of some spawner.
        Play.Run("wait 1.8");
        Assert.Null(GameObject.Find("Enemy1(Clone)"));
        for (int i = 0; i < 9 && GameObject.Find("Enemy1(Clone)") == null; i++)
        {
            Play.Run("");
        }
        Vector3 at = GameObject.Find("Enemy1(Clone)").transform.position;
        Assert.Contains(Object.FindObjectsOfType<EnemySpawner>(), s => Vector3.Distance(s.position, at) <= 5f);
        // Two Weapon1 hits kill the only wave-one enemy, which must save wave 2 and show its 3
        // enemies.
        Play.Run("send Weapon1 OnParticleCollision Enemy1(Clone)", "send Weapon1 OnParticleCollision Enemy1(Clone)");
        Assert.Equal(2, Data.wave);
        Assert.Equal("Wave: text \"2\"", Play.Shown("Wave"));
        Assert.Equal("Enemies: text \"3\"", Play.Shown("Enemies"));
        // Sending EndWave 2.1 s into wave 2 moves on to wave 3 with 4 enemies, and no Enemy2 is
        // found afterwards.
        Play.Run("wait 2.1", "send Player EndWave");
        Assert.Null(GameObject.Find("Enemy2(Clone)"));
        Assert.Equal(3, Data.wave);
        Assert.Equal("Enemies: text \"4\"", Play.Shown("Enemies"));
    }

    [Fact]
    public void EndWaveWithEveryEnemySpawnedAdvancesOneWaveAndSpawnsItOnce()
    {
        Play.Level();
        // At 2.8 s wave one has spawned, and one EndWave must advance exactly one wave. Twelve
        // seconds later exactly three Enemy components exist, so wave 2 was spawned only once.
        Play.Run("wait 2.8", "send Player EndWave");
        Assert.Equal(2, Data.wave);
        Assert.Equal("Wave: text \"2\"", Play.Shown("Wave"));
        Assert.Equal("Enemies: text \"3\"", Play.Shown("Enemies"));
        Play.Run("wait 12");
        Assert.Equal(3, Object.FindObjectsOfType<Enemy>().Length);
    }

    [Fact]
    public void AWaveBannerStartedDuringAnothersFadeOutHoldsItsTextAndFadesToZero()
    {
        Play.Level();
        Play.Run("wait 2.2");
        // At 2.2 s the first banner is partway through its fade. Killing the enemy then starts the
        // wave-two banner on top of it, which must reach full alpha and later fall back to exactly
        // 0.
        Assert.InRange(Play.Find<CanvasGroup>("Message").alpha, 0.01f, 0.99f);
        Play.Run("send Weapon1 OnParticleCollision Enemy1(Clone)", "send Weapon1 OnParticleCollision Enemy1(Clone)");
        Play.Run("wait 2");
        Assert.Equal("Message: alpha 1.00", Play.Shown("Message"));
        Play.Run("wait 20");
        Assert.Equal("Message: alpha 0.00", Play.Shown("Message"));
    }

    [Fact]
    public void EveryFiftiethWaveBringsTheBossWithItsBarUntilItDies()
    {
        Play.Level();
        // Wave 25 lists 17 enemies, while wave 50 brings a single boss, parented under BossPool,
        // with a full bar.
        Data.wave = 24;
        Play.Run("send Player EndWave");
        Assert.Equal("Enemies: text \"17\"", Play.Shown("Enemies"));
        Data.wave = 49;
        Play.Run("send Player EndWave", "wait 2.3");
        Assert.Equal("Wave: text \"50\"", Play.Shown("Wave"));
        Assert.Equal("MessageText: text \"Boss Battle\"", Play.Shown("MessageText"));
        Assert.Equal("Enemies: text \"1\"", Play.Shown("Enemies"));
        Assert.Equal("BossPool", GameObject.Find("Boss(Clone)").transform.parent.name);
        Assert.Equal("BossBar: fill 1.00 alpha 1.00", Play.Shown("BossBar"));
        Play.Run("send Weapon1 OnParticleCollision Boss(Clone)");
        // One Weapon1 hit takes 10 of the boss's 1000 health, giving 990/1000 and a fill of 0.99.
        Assert.Equal("BossBar: fill 0.99 alpha 1.00", Play.Shown("BossBar"));
        Assert.Equal("BossBarText: text \"990/1000\"", Play.Shown("BossBarText"));
        // Health set to 10 makes the next hit lethal. Within 0.3 s the boss is gone, its bar is
        // empty and faded, and the wave has moved on to 51.
        Play.Find<Entity>("Boss(Clone)").health = 10f;
        Play.Run("send Weapon1 OnParticleCollision Boss(Clone)", "wait 0.3");
        Assert.Null(GameObject.Find("Boss(Clone)"));
        Assert.Equal("BossBar: fill 0.00 alpha 0.00", Play.Shown("BossBar"));
        Assert.Equal(51, Data.wave);
    }

    [Fact]
    public void EnemyTakesItsTableStatsAndLoopsItsBehaviourChasingAimingAndFiring()
    {
        Play.Level();
        // EndWave from wave one plus 2.2 s brings wave two's Enemy2. Its speed 6, angular speed 3
        // and health 30 must come from the enemy table.
        Play.Run("send Player EndWave", "wait 2.2");
        Enemy e = Play.Find<Enemy>("Enemy2(Clone)");
        Transform p = Game.Get<Player>().transform;
        ParticleSystem w = e.GetComponentInChildren<ParticleSystem>();
        Assert.Equal(6f, Make.Get(e, "_speed"));
        Assert.Equal(3f, Make.Get(e, "_angularSpeed"));
        Assert.Equal(30f, e.GetComponent<Entity>().health);
        // The enemy has not fired 2.2 s after spawning, but it has fired once a second later, by
        // then aimed within 2 degrees of the player.
        Play.Run("wait 2.2");
        Assert.Equal(0, w.emitted);
        Play.Run("wait 1");
        Assert.Equal(1, w.emitted);
        Assert.True(Vector3.Angle(e.transform.forward, p.position - e.position) < 2f);
        // Dragging the joystick right takes the player past x = 7. The enemy follows to 4 to 5.5
        // units away without firing, then fires again within 3 more seconds.
        Play.Run("press MoveJoystick 200 200", "drag MoveJoystick 300 200", "wait 0.7", "release MoveJoystick", "wait 2");
        Assert.InRange(Vector3.Distance(p.position, e.position), 4f, 5.5f);
        Assert.True(p.position.x > 7f);
        Assert.Equal(1, w.emitted);
        Play.Run("wait 3");
        Assert.Equal(2, w.emitted);
    }

    [Fact]
    public void KilledEnemyGivesItsExpShakesTheCameraDropsItsItemAndPlaysTheDestroyEffect()
    {
        Play.Level();
        Play.Run("wait 2.2");
        Enemy e = Play.Find<Enemy>("Enemy1(Clone)");
        // The drop chance is forced to 1 so that the kill must drop an item.
        Make.Set(e, "_probability", 1f);
        Transform cam = GameObject.Find("CameraRoot").transform;
        Play.Run("send Weapon1 OnParticleCollision Enemy1(Clone)", "send Weapon1 OnParticleCollision Enemy1(Clone)");
        // The kill grants 10 of the 30 experience needed and jolts CameraRoot off the origin. It
        // also drops a HealthItem from HealthPool within 0.5 of the enemy and bursts 50 DestroyFX
        // particles at its position. The camera is back at height 0 after 0.6 s.
        Assert.Equal(10f, Data.experience);
        Assert.Equal("ExpBarText: text \"10/30\"", Play.Shown("ExpBarText"));
        Assert.NotEqual(Vector3.zero, cam.position);
        Transform item = GameObject.Find("HealthItem(Clone)").transform;
        Assert.Equal("HealthPool", item.parent.name);
        Assert.True(Vector3.Distance(item.position, e.position) < 0.5f);
        ParticleSystem fx = Play.Find<ParticleSystem>("DestroyFX");
        Assert.Equal(50, fx.emitted);
        Assert.Equal(e.position, fx.transform.position);
        Play.Run("wait 0.6");
        Assert.Equal(0f, cam.position.y);
    }

    /// <summary>
    /// Waits for the first wave, drops the player to 5 health and lands one 5-damage enemy shot,
    /// which kills.
    /// </summary>
    private static void Shoot()
    {
        Play.Run("wait 2.2");
        Play.Find<Entity>("Player").health = 5f;
        Play.Run(EnemyShot);
    }

    /// <summary>
    /// Dies, then waits past the 1 s delay so that the death panel is open.
    /// </summary>
    private static void Die()
    {
        Shoot();
        Play.Run("wait 1.1");
    }
}
