// The project's assets, made once and kept across scenes: the GameData asset, the text tables,
// silent clips, materials and the prefabs (under an inactive root, as assets are not in a scene).
using System;
using System.IO;
using UnityEngine;

public static class Assets
{
    /// <summary>
    /// gameData also serves as the made-once flag: Create returns at once while it is set, and it
    /// is assigned only after every clip, material, table and prefab exists.
    /// </summary>
    public static GameData gameData;
    public static ScriptableInfo enemies;
    public static ScriptableInfo behaviours;
    public static TextAsset credits;
    public static AudioClip menuMusic, creditsMusic, missionMusic, levelMusic;
    public static AudioClip click, shot, hit, shieldHit, kill, pickup, dead;
    public static Material playerDefault, playerGlass, playerMetal, sprite, destroy, enemy, meteor, background, item;
    /// <summary>
    /// root is the inactive parent of every prefab built in Prefabs, so each child stays inactive
    /// in the hierarchy even though it is created active; the scenes copy these children through
    /// pools and managers.
    /// </summary>
    public static GameObject root, audioPoint, healthItem, expItem, shieldItem, meteore, backgroundPiece, boss;
    /// <summary>
    /// Six regular enemies with ids 1 to 6; the boss is kept apart in boss.
    /// </summary>
    public static GameObject[] enemyPrefabs;
    /// <summary>
    /// Five Weapon objects with empty system arrays; their Weapon components fill GameData's weapon
    /// list.
    /// </summary>
    public static GameObject[] weapons;

    public static string DataPath(string file)
    {
        // Resolves a file in the Data folder beside the running program, e.g.
        // DataPath("Enemies.txt") gives BaseDirectory/Data/Enemies.txt.
        return Path.Combine(AppContext.BaseDirectory, "Data", file);
    }

    private static AudioClip Clip(string name, float seconds)
    {
        // A silent mono clip at 44100 samples per second, with its length in samples truncated
        // from seconds times the rate: 0.1 s gives 4410 samples, 120 s gives 5292000.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    private static Material Mat(string name, Color color)
    {
        // The alpha of the color is kept, as in the half-transparent glass material.
        return new Material(name) { color = color };
    }

    private static ScriptableInfo Table(string name, string file)
    {
        // The whole file is read first, so a missing file throws before the table gets its name or
        // data.
        ScriptableInfo table = ScriptableObject.CreateInstance<ScriptableInfo>();
        table.name = name;
        // The text goes into a TextAsset inside an Info, which is written to the private _info
        // field; Initialize is called only after that.
        Make.Set(table, "_info", new Info { asset = new TextAsset(File.ReadAllText(DataPath(file))) });
        table.Initialize();
        return table;
    }

    private static Level Level(string name, AudioClip music)
    {
        Level level = new Level();
        // Level is made with new, and its private name and music are set by reflection.
        Make.Set(level, "_name", name, "_music", music);
        return level;
    }

    public static void Create()
    {
        if (gameData != null)
        {
            return;
        }
        // The clips and materials come first because the prefabs, buttons and weapons store
        // references to them; a later order would store nulls.
        menuMusic = Clip("MenuMusic", 120f);
        creditsMusic = Clip("CreditsMusic", 120f);
        missionMusic = Clip("MissionMusic", 120f);
        levelMusic = Clip("LevelMusic", 180f);
        click = Clip("Click", 0.1f);
        shot = Clip("Shot", 0.2f);
        hit = Clip("Hit", 0.2f);
        shieldHit = Clip("ShieldHit", 0.2f);
        kill = Clip("Kill", 0.5f);
        pickup = Clip("Pickup", 0.3f);
        dead = Clip("Dead", 1f);

        playerDefault = Mat("PlayerDefault", new Color(0.2f, 0.5f, 1f));
        playerGlass = Mat("PlayerGlass", new Color(0.6f, 0.9f, 1f, 0.5f));
        playerMetal = Mat("PlayerMetal", new Color(0.7f, 0.7f, 0.7f));
        sprite = Mat("Sprite", Color.white);
        destroy = Mat("Destroy", new Color(1f, 0.6f, 0.2f));
        enemy = Mat("Enemy", new Color(0.9f, 0.2f, 0.2f));
        meteor = Mat("Meteor", new Color(0.5f, 0.4f, 0.3f));
        background = Mat("Background", Color.white);
        item = Mat("Item", Color.green);

        credits = new TextAsset(File.ReadAllText(DataPath("Credits.txt"))) { name = "Credits" };
        // The tables must exist before the prefabs, since every Enemy stores enemies and
        // behaviours.
        enemies = Table("Enemies", "Enemies.txt");
        behaviours = Table("Behaviours", "Behaviours.txt");

        // The gameData step below reads weapons, which Prefabs fills.
        Host.Build(Prefabs);

        gameData = ScriptableObject.CreateInstance<GameData>();
        // Each weapon object is mapped to its Weapon component, and the player colors are copied
        // from their materials so both start equal.
        Make.Set(gameData,
            "_menus", new Level[] { Level("Menu", menuMusic), Level("Credits", creditsMusic), Level("Mission Select", missionMusic) },
            "_levels", new Level[] { Level("Level", levelMusic) },
            "_weapons", Array.ConvertAll(weapons, w => w.GetComponent<Weapon>()),
            "_titleText1", "SPACE", "_titleColor1", Color.white, "_titleShadowColor1", Color.black,
            "_titleText2", "SHOOTER", "_titleColor2", Color.yellow, "_titleShadowColor2", Color.black,
            "_buttonColor", new Color(0.2f, 0.6f, 1f), "_buttonShadow", Color.black,
            "_playerDefaultMat", playerDefault, "_playerDefaultColor", playerDefault.color,
            "_playerGlassMat", playerGlass, "_playerGlassColor", playerGlass.color,
            "_playerMetalMat", playerMetal, "_playerMetalColor", playerMetal.color);
        gameData.Set();
    }

    private static void Prefabs()
    {
        root = Make.Obj("Assets", null, false);

        audioPoint = Make.Obj("AudioPoint", root);
        // AudioPoint's _source is an AudioSource on the same object.
        Make.Add<AudioPoint>(audioPoint, "_source", audioPoint.AddComponent<AudioSource>());

        weapons = new GameObject[5];
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i] = Make.Obj("Weapon" + (i + 1), root);
            Make.Add<Weapon>(weapons[i], "_system", new WeaponSystem[0]);
        }

        healthItem = Item("HealthItem", ItemType.Health);
        expItem = Item("ExpItem", ItemType.Experience);
        shieldItem = Item("ShieldItem", ItemType.Shield);

        enemyPrefabs = new GameObject[6];
        // The loot pattern repeats, so Enemy1 and Enemy4 drop health, Enemy2 and Enemy5 drop
        // experience, and Enemy3 and Enemy6 drop shields.
        ItemType[] loot = { ItemType.Health, ItemType.Experience, ItemType.Shield, ItemType.Health, ItemType.Experience, ItemType.Shield };
        for (int i = 0; i < enemyPrefabs.Length; i++)
        {
            enemyPrefabs[i] = Enemy("Enemy" + (i + 1), i + 1, loot[i]);
        }
        // The boss is built like an enemy with id 7 and shield loot, then given a Boss component
        // that points at the Entity its Enemy already uses.
        boss = Enemy("Boss", 7, ItemType.Shield);
        Make.Add<Boss>(boss, "_entity", boss.GetComponent<Entity>());

        meteore = Make.Obj("Meteore", root);
        // A meteor has max health 10 and force 20, and its renderer sits on the meteor itself.
        Entity meteorEntity = Make.Add<Entity>(meteore, "maxHealth", 10f, "_force", 20f, "_killClip", kill, "_hitClip", hit,
            "_renderer", Make.Renderer(meteore, meteor));
        // The meteor material also serves as its destroy material; RandomTransform adds the
        // Rigidbody and scales each meteor between 1 and 2.
        Make.Add<Meteore>(meteore, "_lifeTime", 20f, "_entity", meteorEntity, "_destroyMaterial", meteor,
            "_randTransform", RandomTransform(meteore, 1f, 2f));
        meteore.AddComponent<SphereCollider>();

        backgroundPiece = Make.Obj("BackgroundPiece", root);
        Make.Renderer(backgroundPiece, background);
        backgroundPiece.AddComponent<BackgroundObject>();
    }

    private static RandomTransform RandomTransform(GameObject go, float minScale, float maxScale)
    {
        // Adds a Rigidbody and a RandomTransform with rotation 0 to 360, torque time 1 to 3 and
        // torque 0.5 to 2; items pass a scale of 1 and 1, so their size never varies.
        return Make.Add<RandomTransform>(go, "_rigidbody", go.AddComponent<Rigidbody>(),
            "_minRandScale", minScale, "_maxRandScale", maxScale, "_minRandRotation", 0f, "_maxRandRotation", 360f,
            "_minRandTorqueTime", 1f, "_maxRandTorqueTime", 3f, "_minRandTorque", 0.5f, "_maxRandTorque", 2f);
    }

    private static GameObject Item(string name, ItemType type)
    {
        GameObject go = Make.Obj(name, root);
        Entity entity = Make.Add<Entity>(go, "_renderer", Make.Renderer(go, item));
        // A trigger collider, so contacts arrive as OnTriggerEnter rather than as collisions.
        Make.Add<SphereCollider>(go, "isTrigger", true);
        Make.Add<Item>(go, "_itemType", type, "_entity", entity, "_clip", pickup,
            "_randTransform", RandomTransform(go, 1f, 1f), "_destroyMaterial", item);
        return go;
    }

    private static GameObject Enemy(string name, int id, ItemType loot)
    {
        GameObject go = Make.Obj(name, root);
        // Enemies use force 10, half the force of meteors.
        Entity entity = Make.Add<Entity>(go, "_killClip", kill, "_hitClip", hit, "_force", 10f,
            "_renderer", Make.Renderer(go, enemy));
        go.AddComponent<SphereCollider>();
        // Each enemy gets its own EnemyWeapon child with fire rate 1, one particle per shot and
        // bullet force 5, plus a 0.5 drop probability.
        Make.Add<Enemy>(go, "_id", id, "_enemies", enemies, "_entity", entity, "_weapon", Weapon("EnemyWeapon", go, 1f, 1, 5f),
            "_itemType", loot, "_probability", 0.5f, "_behaviour", behaviours);
        return go;
    }

    /// <summary>
    /// A weapon: its system's particles carry the Bullet that deals the damage.
    /// </summary>
    public static Weapon Weapon(string name, GameObject parent, float fireRate, int emit, float force)
    {
        // The weapon object is parented under its owner, so it moves with the owner; it uses the
        // shot clip, so it must follow the clip setup in Create.
        GameObject go = Make.Obj(name, parent);
        ParticleSystem particles = go.AddComponent<ParticleSystem>();
        WeaponSystem system = Make.Add<WeaponSystem>(go, "fireRate", fireRate, "emit", emit, "_system", particles, "_clip", shot);
        Make.Add<Bullet>(go, "_force", force);
        return Make.Add<Weapon>(go, "_system", new WeaponSystem[] { system });
    }
}
