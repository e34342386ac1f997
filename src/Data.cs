/*
 * Gives typed static access to settings and progress stored in PlayerPrefs under the names in Key.
 * Each property reads or writes the store directly with no caching, and a key never set reads as
 * the store's default, such as 0 for numbers. Initialize seeds first-run values once, guarded by
 * the initialized flag. experienceMax is worked out from the current level rather than stored.
 * Bools go through PlayerPrefsX, and per-item flags for levels, weapons and notifications use a
 * key made of a prefix plus the id.
 */
using UnityEngine;

public static class Data
{
    /// <summary>
    /// Base experience per level, used by CalculateMaxExp.
    /// </summary>
    public static readonly float experienceBase = 10f;
    public static readonly float healthMaxIncrement = 5f;
    public static readonly float shieldMaxIncrement = 1f;

    #region PROPERTIES
    public static string version
    {
        get { return GetString(Key.version); }
        set { SetString(Key.version, value); }
    }

    public static int weapon
    {
        get { return GetInt(Key.weapon); }
        set { SetInt(Key.weapon, value); }
    }

    public static int wave
    {
        get { return GetInt(Key.wave); }
        set { SetInt(Key.wave, value); }
    }

    public static int deathCount
    {
        get { return GetInt(Key.deadCount); }
        set { SetInt(Key.deadCount, value); }
    }

    public static int playerlevel
    {
        get { return GetInt(Key.playerlevel); }
        set { SetInt(Key.playerlevel, value); }
    }

    public static float playerHealthMax
    {
        get { return GetFloat(Key.playerHealthMax); }
        set { SetFloat(Key.playerHealthMax, value); }
    }

    public static float experience
    {
        get { return GetFloat(Key.experience); }
        set { SetFloat(Key.experience, value); }
    }

    /// <summary>
    /// Worked out on each read, so it follows playerlevel without being saved.
    /// </summary>
    public static float experienceMax
    {
        get { return CalculateMaxExp(); }
    }

    public static float shieldMax
    {
        get { return GetFloat(Key.playerShieldMax); }
        set { SetFloat(Key.playerShieldMax, value); }
    }

    public static int spacecraft
    {
        get { return GetInt(Key.spacecraft); }
        set { SetInt(Key.spacecraft, value); }
    }

    public static int language
    {
        get { return GetInt(Key.language); }
        set { SetInt(Key.language, value); }
    }

    public static AimFireMode aimFireMode
    {
        get { return (AimFireMode)GetInt(Key.aimFireMode); }
        set { SetInt(Key.aimFireMode, (int)value); }
    }

    public static Controls controls
    {
        get { return (Controls)GetInt(Key.controls); }
        set { SetInt(Key.controls, (int)value); }
    }

    public static int points
    {
        get { return GetInt(Key.points); }
        set { SetInt(Key.points, value); }
    }

    public static float music
    {
        get { return GetFloat(Key.music); }
        set { SetFloat(Key.music, value); }
    }

    public static float sfx
    {
        get { return GetFloat(Key.sfx); }
        set { SetFloat(Key.sfx, value); }
    }

    public static bool initialized
    {
        get { return GetBool(Key.initialized); }
        set { SetBool(Key.initialized, value); }
    }

    public static bool waveInitialized
    {
        get { return GetBool(Key.waveInitialized); }
        set { SetBool(Key.waveInitialized, value); }
    }

    #endregion

    #region METHODS
    public static void Initialize(GameData gameData)
    {
        // Once the flag is set, later calls return at once, so stored progress is not overwritten.
        if (initialized) { return; }

        weapon = 0;
        playerlevel = 1;
        playerHealthMax = 100f;
        shieldMax = 20f;
        experience = 0;
        music = 1;
        sfx = 1;
        points = 0;
        aimFireMode = AimFireMode.AutoFire;
        deathCount = 0;

        gameData.Initialize();

        // Clearing this makes EnemyManager.InitializeWave reset the wave to 1 the next time it
        // runs.
        waveInitialized = false;

        // Set last, so if seeding stops partway, the next call runs all of it again.
        initialized = true;
    }

    /// <summary>
    /// Level 1 gives xp = 10 * 2 = 20 and a result of 20 + 10 = 30; level 4 gives 10 * 5 = 50 and a
    /// result of 75.
    /// </summary>
    private static float CalculateMaxExp()
    {
        float xp = experienceBase * (playerlevel + 1);
        return xp + xp * 0.5f;
    }

    //PLAYERPREFS
    public static float GetFloat(string key)
    {
        return PlayerPrefs.GetFloat(key);
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }


    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }


    /// <summary>
    /// PlayerPrefs has no bool type, so bools go through the PlayerPrefsX helper.
    /// </summary>
    public static bool GetBool(string key)
    {
        return PlayerPrefsX.GetBool(key);
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        return PlayerPrefsX.GetBool(key, defaultValue);
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefsX.SetBool(key, value);
    }

    public static bool GetLevel(int i)
    {
        // The key is the prefix plus the number; for example, level 3 uses "Level3".
        return GetBool(string.Format("Level{0}", i));
    }

    public static void SetLevel(int i, bool value)
    {
        SetBool(string.Format("Level{0}", i), value);
    }

    public static bool GetWeapon(string name)
    {
        return GetBool(string.Format("Weapon{0}", name));
    }

    public static void SetWeapon(string name, bool value)
    {
        SetBool(string.Format("Weapon{0}", name), value);
    }

    public static bool GetNotification(string name)
    {
        // Passes true as the default, so a notification that was never stored counts as on.
        return GetBool(string.Format("Notif{0}", name), true);
    }

    public static void SetNotification(string name, bool value)
    {
        SetBool(string.Format("Notif{0}", name), value);
    }
    #endregion
}
