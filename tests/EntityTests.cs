/*
 * Checks the order in which Entity spends damage on a bare object with a renderer, counting onHit,
 * onShieldHit and onKill in the test class's fields.
 */
using UnityEngine;
using Xunit;

public class EntityTests
{
    private int _hits, _shieldHits, _kills;

    private Entity Make(float health, float shield)
    {
        GameObject go = new GameObject("Target");
        Renderer renderer = global::Make.Renderer(go, new Material("Hull"));
        Entity entity = go.AddComponent<Entity>();
        entity._renderer = renderer;
        entity.maxHealth = health;
        entity.maxShield = shield;
        entity.Initialize();
        entity.Shield(shield);
        entity.onHit += () => _hits++;
        entity.onShieldHit += () => _shieldHits++;
        entity.onKill += () => _kills++;
        return entity;
    }

    [Fact]
    public void ShieldTakesTheHitFirstAndAShieldBroughtToZeroLetsTheSameHitThrough()
    {
        Play.Fresh();
        // A shield of 5 takes a 3 hit alone, leaving 2 and firing no onHit. A 2 hit then empties
        // it and the same 2 also reaches health, 10 to 8, firing onShieldHit a second time and
        // onHit once.
        Entity entity = Make(10f, 5f);
        entity.Hit(3f);
        Assert.Equal(2f, entity.shield);
        Assert.Equal(10f, entity.health);
        Assert.Equal(0, _hits);
        entity.Hit(2f);
        Assert.Equal(0f, entity.shield);
        Assert.Equal(8f, entity.health);
        Assert.Equal(2, _shieldHits);
        Assert.Equal(1, _hits);
    }

    [Fact]
    public void SurvivingHitFiresOnHitAndBlinksAndTheKillFiresOnKillOnce()
    {
        Play.Fresh();
        Entity entity = Make(10f, 0f);
        Play.Run("wait 0");
        entity.Hit(4f);
        Assert.Equal(1, _hits);
        Assert.Equal(Color.red, entity._renderer.material.color);
        Play.Run("wait 0.2");
        Assert.Equal(Color.white, entity._renderer.material.color);
        // Hits of 4 and 6 bring 10 health to 0 and fire onKill, and the extra hit after death must
        // not fire it again.
        entity.Hit(6f);
        entity.Hit(1f);
        Assert.Equal(0f, entity.health);
        Assert.False(entity.alive);
        Assert.Equal(1, _kills);
        Assert.Equal(0, _shieldHits);
    }
}
