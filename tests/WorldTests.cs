/*
 * Plays into the Level scene and checks gameplay rules: pickups, experience and level-ups,
 * meteors, the pause menu and the moving scenery. Spawn takes objects from World's per-type item
 * pools. NextMeteor steps single frames until a new Meteore appears. The "send" commands deliver
 * trigger, collision and particle messages by object name, so hits can be staged without real
 * contacts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
    static GameObject Spawn(ItemType type, float x)
    {
        return Game.Get<World>().GetItemPool(type).Get(new Vector3(x, 0f, 0f));
    }

    static Meteore NextMeteor()
    {
        Transform manager = GameObject.Find("MeteoreManager").transform;
        // The existing meteors are recorded first so that only a newly spawned one is returned.
        // The search gives up after 360 empty frames and then returns null.
        Meteore[] before = manager.GetComponentsInChildren<Meteore>();
        Meteore next = null;
        for (int i = 0; i < 360 && next == null; i++)
        {
            // Each empty command advances one frame, which the Time.time loop in the meteor test
            // also relies on.
            Play.Run("");
            next = manager.GetComponentsInChildren<Meteore>().Except(before).FirstOrDefault();
        }
        return next;
    }

    [Fact]
    public void ItemsDriftHealGiveExpFillTheShieldOnlyForThePlayerAndExpireAfter20s()
    {
        Play.Level();
        // Health starts at 50 so the heal shows: 50 + 10 gives "60/100". The item drifts left from
        // x 5 to 2.5 in one second.
        Game.Get<Player>().GetComponent<Entity>().health = 50f;
        GameObject item = Spawn(ItemType.Health, 5f);
        Play.Run("wait 1");
        Assert.Equal(2.5f, item.transform.position.x, 1);
        Play.Run("send HealthItem(Clone) OnTriggerEnter Player");
        Assert.False(item.activeSelf);
        Assert.Equal("HealthBarText: text \"60/100\"", Play.Shown("HealthBarText"));
        Assert.Contains("playing Pickup", Example.Show());
        Spawn(ItemType.Experience, 0f);
        // The empty command lets the new item run one frame before the pickup message arrives. An
        // experience item gives 3.
        Play.Run("", "send ExpItem(Clone) OnTriggerEnter Player");
        Assert.Equal(3f, Data.experience);
        Spawn(ItemType.Shield, 0f);
        Play.Run("", "send ShieldItem(Clone) OnTriggerEnter Player");
        // A shield item fills the shield to its maximum of 20, shows the Shield object and emits
        // 60 particles from DestroyFX.
        Assert.Equal("ShieldBarText: text \"20/20\"", Play.Shown("ShieldBarText"));
        Assert.NotNull(Play.Shown("Shield"));
        Assert.EndsWith("emitted 60", Play.Shown("DestroyFX"));
        item = Spawn(ItemType.Health, 0f);
        // A trigger from Shield instead of Player does nothing. The item stays active at 19.9 s
        // and is gone at 20 s, and health stays at 60.
        Play.Run("send HealthItem(Clone) OnTriggerEnter Shield", "wait 19.9");
        Assert.True(item.activeSelf);
        Play.Run("wait 0.1");
        Assert.False(item.activeSelf);
        Assert.Equal("HealthBarText: text \"60/100\"", Play.Shown("HealthBarText"));
    }

    [Fact]
    public void ExpPastTheMaxLevelsUpKeepsTheRestRaisesMaximaAndUnlocksAWeaponAt10Only()
    {
        Play.Level();
        // Level 9 with 149 experience plus 3 makes 152. The carried-over 14 shows that the level-9
        // maximum is 138. Reaching level 10 raises health max to 105, shield max to 21 and the
        // experience maximum to 165, and unlocks weapon 1.
        Data.playerlevel = 9;
        Data.experience = 149f;
        Spawn(ItemType.Experience, 0f);
        Play.Run("", "send ExpItem(Clone) OnTriggerEnter Player");
        Assert.Equal(14f, Data.experience, 3);
        Assert.Equal(105f, Data.playerHealthMax);
        Assert.Equal(21f, Data.shieldMax);
        Assert.Equal(1, Data.weapon);
        Assert.Equal("PlayerLevel: text \"10\"", Play.Shown("PlayerLevel"));
        Assert.Equal("HealthBarText: text \"100/105\"", Play.Shown("HealthBarText"));
        Assert.Equal("ExpBarText: text \"14/165\"", Play.Shown("ExpBarText"));
        Assert.Equal("MessageText: text \"New Weapon Unlock\"", Play.Shown("MessageText"));
        Transform level = GameObject.Find("PlayerLevel").transform;
        Assert.Equal("Play", level.GetComponent<Animator>().triggers.Last());
        // The level label is scaled while its Play animation runs and is back at one after 3 s.
        Assert.NotEqual(Vector3.one, level.localScale);
        Play.Run("wait 3");
        Assert.Equal(Vector3.one, level.localScale);
        // Adding 480 + 3 experience at level 10 climbs two levels to 12. The weapon stays 1 and no
        // message shows, so the unlock belongs to level 10 alone.
        Data.experience = 480f;
        Spawn(ItemType.Experience, 0f);
        Play.Run("", "send ExpItem(Clone) OnTriggerEnter Player");
        Assert.Equal("PlayerLevel: text \"12\"", Play.Shown("PlayerLevel"));
        Assert.Equal(1, Data.weapon);
        Assert.Equal("Message: alpha 0.00", Play.Shown("Message"));
    }

    [Fact]
    public void MeteorsSpawnEvery2To5sPushedLeftHitForTheirForceGive10ExpWhenShotAndExpire()
    {
        // A fixed seed makes spawn positions, speeds and intervals the same on every run.
        Random.InitState(3);
        Play.Level();
        Meteore meteor = NextMeteor();
        float time = Time.time;
        // A meteor appears near x 40 with z in ±20 and moves left at 4 to 8 units per second.
        Assert.InRange(meteor.position.x, 39.8f, 39.95f);
        Assert.InRange(meteor.position.z, -20f, 20f);
        Assert.InRange(-meteor.GetComponent<Rigidbody>().velocity.x, 4f, 8f);
        // Hitting the player costs 20 health and gives no experience; a weapon particle hit gives
        // 10.
        Play.Run("send Meteore(Clone) OnCollisionEnter Player");
        Assert.False(meteor.activeSelf);
        Assert.Equal("HealthBarText: text \"80/100\"", Play.Shown("HealthBarText"));
        Assert.Equal(0f, Data.experience);
        meteor = NextMeteor();
        // The next spawn comes 2 to 5 s later, with 0.02 s allowed for frame stepping.
        Assert.InRange(Time.time - time, 2f, 5.02f);
        Play.Run("send Weapon1 OnParticleCollision Meteore(Clone)");
        Assert.False(meteor.activeSelf);
        Assert.Equal(10f, Data.experience);
        meteor = NextMeteor();
        time = Time.time;
        // Frames are stepped until 19.9 s have passed, with the meteor still active; it is gone
        // 0.2 s later, and expiry gives no experience.
        while (Time.time < time + 19.9f)
        {
            Play.Run("");
        }
        Assert.True(meteor.activeSelf);
        Play.Run("wait 0.2");
        Assert.False(meteor.activeSelf);
        Assert.Equal(10f, Data.experience);
    }

    [Fact]
    public void PauseStopsTimeSwitchesTabsLanguageAndVolumeAndResumeOrPauseKeyClosesIt()
    {
        Play.Level();
        Animator main = Play.Find<Animator>("MainUI");
        // The 5 s wait makes sure a meteor exists, and the pause hides the pause button.
        Play.Run("wait 5", "click PauseButton", "wait 0.1");
        Assert.Null(Play.Shown("PauseButtonLabel"));
        Assert.True(Game.pause);
        Transform meteor = Object.FindObjectOfType<Meteore>().transform;
        Vector3 at = meteor.position;
        Play.Run("wait 1");
        // Positions stay frozen while paused.
        Assert.Equal(at, meteor.position);
        Assert.Equal(new[] { "Open" }, Play.Find<Animator>("PauseUI").triggers);
        // The settings tab hides the main tab's buttons; the Spanish and English buttons relabel
        // the tabs.
        Play.Run("click SettingsTabButton");
        Assert.Null(Play.Shown("PauseRestartButtonLabel"));
        Play.Run("click PauseSpanishButton", "slide PauseMusicSlider 0.3", "slide PauseSfxSlider 0.4");
        Assert.Equal("MainTabButtonLabel: text \"Volver\"", Play.Shown("MainTabButtonLabel"));
        Assert.Equal(0.3f, Data.music);
        Assert.Equal(0.3f, Game.Get<AudioSystem>().GetMusicPoint().volume);
        Assert.Equal(0.4f, Data.sfx);
        Play.Run("click PauseEnglishButton", "click MainTabButton");
        Assert.Equal("SettingsTabButtonLabel: text \"Settings\"", Play.Shown("SettingsTabButtonLabel"));
        Assert.NotNull(Play.Shown("PauseRestartButtonLabel"));
        Play.Run("click ResumeButton", "wait 0.1");
        Assert.False(Game.pause);
        Assert.NotNull(Play.Shown("PauseButtonLabel"));
        Play.Run("click PauseButton", "wait 0.1");
        // Each of the two pauses sent Close to the main UI.
        Assert.Equal(new[] { "Close", "Close" }, main.triggers);
        // The pause key closes the open menu and resumes play, so the meteor moves again.
        Play.Run("key Pause");
        Assert.Null(Play.Shown("ResumeButtonLabel"));
        Assert.False(Game.pause);
        Play.Run("wait 1");
        Assert.NotEqual(at, meteor.position);
    }

    [Fact]
    public void PauseRestartMenuAndLevelsButtonsLoadTheirScenes()
    {
        string[] buttons = { "PauseRestartButton", "PauseMenuButton", "PauseLevelsButton" };
        string[] scenes = { "Level", "Menu", "Mission Select" };
        // Each pause button must load its scene with a new World and leave the game unpaused.
        for (int i = 0; i < 3; i++)
        {
            Play.Level();
            World world = Game.Get<World>();
            Play.Run("click PauseButton", "wait 0.1", "click " + buttons[i], "wait 1");
            Assert.Equal(scenes[i], UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.NotSame(world, Game.Get<World>());
            Assert.False(Game.pause);
        }
    }

    [Fact]
    public void SceneryBuildsASpinningGridCyclesTheAmbientHueAndTurnsThePlanet()
    {
        Play.Level();
        BackgroundObject[] pieces = Object.FindObjectsOfType<BackgroundObject>();
        // The grid has 16 distinct piece positions. Every piece turns, the ambient light changes,
        // and the planet turns 10 degrees per second within 0.2.
        Assert.Equal(16, pieces.Select(p => p.transform.position).Distinct().Count());
        Quaternion[] turns = pieces.Select(p => p.transform.rotation).ToArray();
        Color light = RenderSettings.ambientLight;
        Transform planet = GameObject.Find("Planet").transform;
        float y = planet.eulerAngles.y;
        Play.Run("wait 1");
        Assert.All(pieces, p => Assert.DoesNotContain(p.transform.rotation, turns));
        Assert.NotEqual(light, RenderSettings.ambientLight);
        Assert.Equal(y + 10f, planet.eulerAngles.y, 0.2f);
    }
}
