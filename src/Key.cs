/*
 * Holds the PlayerPrefs key names that Data uses. The fields are static but not readonly, so
 * changing one at runtime makes Data read and write under a different key. Changing a value leaves
 * data saved under the old name unread.
 */
using UnityEngine;

public static class Key
{
    public static string initialized = "Initialized";
    public static string version = "Version";
    public static string weapon = "Weapon";
    public static string language = "Language";
    public static string aimFireMode = "AimFireMode";
    public static string controls = "Controls";
    public static string points = "Points";
    public static string music = "Music";
    public static string sfx = "SFX";
    public static string spacecraft = "Spacecraft";
    public static string playerlevel = "PlayerLevel";
    public static string playerHealthMax = "PlayerHealthMax";
    public static string playerShieldMax = "PlayerShieldMax";
    public static string experience = "Experience";
    public static string deadCount = "DeathCount";
    public static string wave = "Wave";
    public static string waveInitialized = "WaveInitialized";
}
