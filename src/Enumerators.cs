/*
 * Holds the shared enums for aiming mode, audio channel, control scheme, direction, pickup type,
 * language and line option.
 */
using UnityEngine;

public enum AimFireMode
{
	AutoFire,
	Joystick,
	Touch
}
public enum AudioType
{
	Music,
	SFX
}
public enum Controls
{
    Standalone,
    Mobile
}
public enum Direction
{
	right,
	left,
	up,
	down
}
public enum ItemType
{
    None,
    Health,
    Experience,
    Shield
}
/// <summary>
/// Settings stores the language as this enum's int value, so reordering members changes what saved
/// data means.
/// </summary>
public enum Language
{
	English,
	Spanish
}
public enum LineOption
{
	None,
	IncrementClamp,
	IncrementLoop
}
