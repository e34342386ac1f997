// The Level scene: world and item pools, player, cameras, FX, enemies, meteors, scenery, limit,
// the gameplay HUD with its pause and death panels, and the controls.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    private static void Level()
    {
        Common();

        // An orthographic size of 540 gives a view 1080 high, and centring it at (960, 540) makes
        // y run from 0 to 1080; at 16:9, x runs from 0 to 1920, the space that the joystick and
        // button positions below use.
        GameObject uiCamera = Make.Obj("UICamera", null, new Vector3(960f, 540f, -100f));
        Camera uiCam = Make.Add<Camera>(uiCamera, "orthographic", true, "orthographicSize", 540f);
        Make.Add<CameraUI>(uiCamera, "_component", uiCam);

        GameObject cameraRoot = Make.Obj("CameraRoot");
        cameraRoot.AddComponent<CameraRoot>();
        // The main camera sits 30 units up and is turned 90 degrees about x, so it looks straight
        // down on the XZ play plane; it moves with CameraRoot.
        GameObject mainCamera = Make.Obj("MainCamera", cameraRoot, new Vector3(0f, 30f, 0f));
        mainCamera.tag = "MainCamera";
        mainCamera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        Camera cam = mainCamera.AddComponent<Camera>();
        Make.Add<CameraMain>(mainCamera, "_speed", 5f, "_component", cam);

        GameObject world = Make.Obj("World");
        // Each item pool is a child of World with 2 copies of its prefab; shields fill the powerup
        // pool.
        Make.Add<World>(world, "_healthPool", Pool("HealthPool", world, Assets.healthItem, 2),
            "_expPool", Pool("ExpPool", world, Assets.expItem, 2), "_powerupPool", Pool("PowerupPool", world, Assets.shieldItem, 2));
        world.AddComponent<PlayerItemEvents>();

        GameObject fx = Make.Obj("FX");
        GameObject destroy = Make.Obj("DestroyFX", fx);
        // Only the destroy effect gets the sprite material; the explosion system has no renderer
        // added here.
        Make.Renderer(destroy, Assets.sprite);
        Make.Add<FX>(fx, "_destroy", destroy.AddComponent<ParticleSystem>(),
            "_explosion", Make.Obj("ExplosionFX", fx).AddComponent<ParticleSystem>(), "_spriteMat", Assets.sprite);

        GameObject ui = Make.Obj("GameplayUI");
        ui.AddComponent<Canvas>();
        GameObject main = Make.Obj("MainUI", ui);
        Animator mainAnim = main.AddComponent<Animator>();
        mainAnim.SetEvents("Close", "CloseInternal");
        Text level = Make.Text("PlayerLevel", main, "1");
        Animator levelup = level.gameObject.AddComponent<Animator>();
        StatsUI health = Make.Bar("HealthBar", main);
        StatsUI exp = Make.Bar("ExpBar", main);
        StatsUI shield = Make.Bar("ShieldBar", main);
        GameObject message = Make.Obj("Message", main);
        // The message and the boss bar start at alpha 0, so they stay active but hidden.
        CanvasGroup messageGroup = Make.Group(message, 0f);
        Text messageText = Make.Text("MessageText", message);
        StatsUI bossBar = Make.Bar("BossBar", main);
        Make.Group(bossBar.gameObject, 0f);
        // The pause button's transition is set further down, once pauseUI exists.
        ButtonUI pauseButton = Make.Button("PauseButton", main, "Pause", "Pausa");
        GameplayMainUI mainUI = Make.Add<GameplayMainUI>(main, "_anim", mainAnim,
            "_wave", Make.Text("Wave", main), "_score", Make.Text("Enemies", main), "_bossBar", bossBar);

        // The pause panel starts inactive, with the main tab shown, the settings tab hidden and
        // the Back button off.
        GameObject pause = Make.Obj("PauseUI", ui, false);
        Animator pauseAnim = pause.AddComponent<Animator>();
        pauseAnim.SetEvents("Close", "CloseInternal");
        ButtonUI resume = Make.Button("ResumeButton", pause, "Resume", "Continuar");
        ButtonUI settingsTabButton = Make.Button("SettingsTabButton", pause, "Settings", "Ajustes");
        ButtonUI mainTabButton = Make.Button("MainTabButton", pause, "Back", "Volver");
        mainTabButton.SetActive(false);
        GameObject mainTab = Make.Obj("MainTab", pause);
        GameObject settingsTab = Make.Obj("SettingsTab", pause, false);
        // Resume fades this panel out and leads back to the main HUD.
        PauseUI pauseUI = Make.Add<PauseUI>(pause, "_anim", pauseAnim,
            "transition", new FadePanelUI.Transition[] { Transition(true, resume, mainUI) },
            "restartButton", Make.Button("PauseRestartButton", mainTab, "Restart", "Reiniciar"),
            "menuButton", Make.Button("PauseMenuButton", mainTab, "Menu", "Menú"),
            "levelsButton", Make.Button("PauseLevelsButton", mainTab, "Levels", "Niveles"),
            "_settingsButton", settingsTabButton, "_settingsTab", settingsTab, "_mainButton", mainTabButton, "_mainTab", mainTab,
            "_englishButton", Make.Button("PauseEnglishButton", settingsTab, "English", "Inglés"),
            "_spanishButton", Make.Button("PauseSpanishButton", settingsTab, "Spanish", "Español"),
            "music", Make.Slider("PauseMusicSlider", settingsTab), "sfx", Make.Slider("PauseSfxSlider", settingsTab));
        string[] modes = { "AutoFireModeButton", "JoystickModeButton", "TouchModeButton" };
        for (int i = 0; i < modes.Length; i++)
        {
            // i is copied so that each listener keeps its own index; all three lambdas would
            // otherwise share the loop variable and see 3 after the loop.
            int mode = i;
            // Button order gives the mode number: auto fire 0, joystick 1, touch 2.
            Make.Button(modes[i], settingsTab).component.onClick.AddListener(() => pauseUI.SetControls(mode));
        }
        // mainUI and pauseUI refer to each other, so mainUI's transition can only be set after
        // pauseUI is made.
        Make.Set(mainUI, "transition", new FadePanelUI.Transition[] { Transition(true, pauseButton, pauseUI) });

        // The death panel starts inactive and carries the dead clip.
        GameObject dead = Make.Obj("DeadUI", ui, false);
        Make.Label("DeadTitle", dead, "You died", "Has muerto");
        DeadUI deadUI = Make.Add<DeadUI>(dead, "_anim", dead.AddComponent<Animator>(), "clip", Assets.dead,
            "restartButton", Make.Button("DeadRestartButton", dead, "Restart", "Reiniciar"),
            "menuButton", Make.Button("DeadMenuButton", dead, "Menu", "Menú"),
            "levelsButton", Make.Button("DeadLevelsButton", dead, "Levels", "Niveles"));

        // The HUD component on the canvas root gathers the level text, message, three bars and
        // both panels.
        Make.Add<GameplayUI>(ui, "_levelup", levelup, "_playerLevel", level, "_message", messageGroup, "_messageText", messageText,
            "_playerhealthBar", health, "_playerExpBar", exp, "_shieldBar", shield, "_pauseUI", pauseUI, "_deadUI", deadUI);

        GameObject controls = Make.Obj("Controls", main);
        // The joystick bases sit in UI camera coordinates: (200, 200) near the bottom left and
        // (1720, 200) near the bottom right of the 1920 by 1080 view.
        Make.Add<MoveControlsUI>(controls, "_joystick", Joystick("MoveJoystick", controls, new Vector3(200f, 200f, 0f)), "_cameraMain", cam);
        Make.Add<FireControlsUI>(controls, "_joystick", Joystick("AimJoystick", controls, new Vector3(1720f, 200f, 0f)), "_cameraMain", cam);
        GameObject fire = Make.Obj("FireButton", controls, new Vector3(1500f, 200f, 0f));
        fire.AddComponent<RectTransform>();
        Make.Add<FireButtonUI>(fire, "_cameraMain", cam, "_cameraUI", uiCam);
        GameObject autoFire = Make.Obj("AutoFireButton", controls, new Vector3(1720f, 450f, 0f));
        autoFire.AddComponent<RectTransform>();
        GameObject marker = Make.Obj("AutoFireMarker", autoFire);
        // The marker starts clear, so nothing shows until the component sets its white or red
        // color.
        Make.Add<AutoFireButtonUI>(autoFire, "_distance", 20f, "_sprite", Make.Add<SpriteRenderer>(marker, "color", Color.clear),
            "_colorNoTarget", Color.white, "_colorTarget", Color.red);
        GameObject touch = Make.Obj("TouchControls", controls);
        Make.Add<TouchControlsUI>(touch, "_strength", 1f, "_elasticity", 5f, "_camera", uiCam, "_debug", Make.Text("TouchDebug", touch));

        GameObject player = Make.Obj("Player");
        player.tag = "Player";
        Entity entity = Make.Add<Entity>(player, "_killClip", Assets.kill, "_hitClip", Assets.hit,
            "_renderer", Make.Renderer(player, Assets.playerDefault, Assets.playerGlass, Assets.playerMetal));
        // The shield starts inactive with a sphere of radius 2; once active, it is the child that
        // SendPhysics picks as the player's shell.
        GameObject shieldObject = Make.Obj("Shield", player, false);
        Entity shieldEntity = Make.Add<Entity>(shieldObject, "_shieldHit", Assets.shieldHit, "_renderer", Make.Renderer(shieldObject, Assets.sprite));
        Make.Add<SphereCollider>(shieldObject, "radius", 2f);
        Weapon[] weapons = new Weapon[5];
        for (int i = 0; i < weapons.Length; i++)
        {
            // The weapons scale with i: fire rates 0.25, 0.22, 0.19, 0.16 and 0.13, emit counts 3
            // to 7, and forces 10, 15, 20, 25 and 30.
            weapons[i] = Assets.Weapon("Weapon" + (i + 1), player, 0.25f - i * 0.03f, 3 + i, 10f + 5f * i);
        }
        Make.Add<Player>(player, "_weapon", weapons, "_speed", 10f, "_entity", entity, "_shield", shieldEntity,
            "_controller", player.AddComponent<CharacterController>(), "_autoFireObject", autoFire);

        GameObject enemies = Make.Obj("EnemyManager");
        for (int i = 0; i < 4; i++)
        {
            // Even i gives x -20 and i below 2 gives z 20, so the spawners sit at (-20, 20), (20,
            // 20), (-20, -20) and (20, -20), each with radius 5.
            Vector3 at = new Vector3(i % 2 == 0 ? -20f : 20f, 0f, i < 2 ? 20f : -20f);
            Make.Add<EnemySpawner>(Make.Obj("Spawner" + (i + 1), enemies, at), "radius", 5f);
        }
        Enemy[] enemyPrefabs = new Enemy[Assets.enemyPrefabs.Length];
        for (int i = 0; i < enemyPrefabs.Length; i++)
        {
            enemyPrefabs[i] = Assets.enemyPrefabs[i].GetComponent<Enemy>();
            // Each pool is named after its prefab, e.g. Enemy1Pool, holds 2 copies and sits under
            // EnemyManager.
            Pool(enemyPrefabs[i].name + "Pool", enemies, Assets.enemyPrefabs[i], 2);
        }
        // The boss pool starts with 0 copies.
        Pool("BossPool", enemies, Assets.boss, 0);
        Make.Add<EnemyManager>(enemies, "_enemiesPrefab", enemyPrefabs, "_bossesPrefab", new Enemy[] { Assets.boss.GetComponent<Enemy>() });

        // Meteors use size 40, force 4 to 8 and spawn every 2 to 5, from a manager 40 units along
        // x.
        Make.Add<MeteoreManager>(Make.Obj("MeteoreManager", null, new Vector3(40f, 0f, 0f)), "_size", 40f, "_minForce", 4f, "_maxForce", 8f,
            "_minSpawnTime", 2f, "_maxSpawnTime", 5f, "_projectile", Assets.meteore);

        // The background pieces use size (4, 1, 4) and spacing 20 on x and z, from (-40, -30,
        // -40), below the play plane.
        Make.Add<Background>(Make.Obj("Background", null, new Vector3(-40f, -30f, -40f)), "_speed", 1f, "_scale", 3f,
            "_original", Assets.backgroundPiece, "_sharedMaterial", Assets.background, "_size", new Vector3(4f, 1f, 4f), "_spacing", new Vector3(20f, 0f, 20f));
        GameObject planet = Make.Obj("Planet", null, new Vector3(30f, -20f, 30f));
        Make.Renderer(planet, Assets.background);
        // The planet shares the background material and turns about the up axis at speed 10.
        Make.Add<RotationOverTime>(planet, "speed", 10f, "direction", Vector3.up);

        GameObject limit = Make.Obj("Limit");
        // The limit is an ellipse with radii 45 on x and 35 on z, drawn with 16 segments.
        Limit limitComponent = Make.Add<Limit>(limit, "_line", limit.AddComponent<LineRenderer>(), "_setAnglePoints", true,
            "_segments", 16, "_xradius", 45f, "_zradius", 35f);
        // OnValidate is called through reflection, as the editor would call it, before the
        // colliders are created.
        Make.Call(limitComponent, "OnValidate");
        limitComponent.CreateColliders();

        GameObject circle = Make.Obj("Circle");
        circle.AddComponent<LineRenderer>();
        // The circle has radius 3 in both axes and 32 segments, and it is validated the same way.
        Make.Call(Make.Add<CircleRenderer>(circle, "segments", 32, "xradius", 3f, "zradius", 3f), "OnValidate");
    }

    private static Pool Pool(string name, GameObject parent, GameObject original, int amount)
    {
        return Make.Add<Pool>(Make.Obj(name, parent), "_amount", amount, "_original", original);
    }

    private static FadePanelUI.Transition Transition(bool fadeClose, ButtonUI button, FadePanelUI target)
    {
        // Holding it as object makes the reflection writes land on the very instance that is cast
        // back and returned, whether Transition is a class or a struct.
        object transition = new FadePanelUI.Transition();
        Make.Set(transition, "fadeClose", fadeClose, "button", button, "target", target);
        return (FadePanelUI.Transition)transition;
    }

    /// <summary>
    /// A stationary joystick whose base sits at a point of the UI camera's canvas plane.
    /// </summary>
    private static Joystick Joystick(string name, GameObject parent, Vector3 at)
    {
        GameObject go = Make.Obj(name, parent);
        go.AddComponent<RectTransform>();
        // The base takes the given position and the knob is its child; the root carries the
        // Joystick with distance and threshold 100 on both axes.
        GameObject bottom = Make.Obj(name + "Base", go, at);
        GameObject top = Make.Obj(name + "Knob", bottom);
        return Make.Add<Joystick>(go, "stationary", true, "distance", 100f, "treshold", 100f,
            "top", top.AddComponent<RectTransform>(), "bottom", bottom.AddComponent<RectTransform>(),
            "direction", global::Joystick.Direction.XY);
    }
}
