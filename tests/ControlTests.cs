/*
 * Checks both movement inputs and the three aim-and-fire inputs by sending press, drag, release
 * and click commands with screen coordinates to named controls. Each test then measures where the
 * player ends up, which way it faces and how many particles Weapon1 has emitted. The last test
 * switches AimFireMode through the pause settings and checks that it is saved in Data.
 */
using UnityEngine;
using Xunit;

public class ControlTests
{
    [Fact]
    public void MoveJoystickMovesThePlayerAtHalfSpeedUntilReleasedAndTheCameraFollows()
    {
        Play.Level();
        Transform p = Game.Get<Player>().transform;
        Play.Run("press MoveJoystick 200 200", "drag MoveJoystick 250 200");
        // A 50 px drag gives an axis.x of 0.5, and one second at that deflection moves the player
        // 5 to 5.1 units to the right, facing right.
        Assert.Equal(0.5f, Play.Find<Joystick>("MoveJoystick").axis.x, 3);
        float x = p.position.x;
        Play.Run("wait 1");
        Assert.InRange(p.position.x - x, 5f, 5.1f);
        Assert.True(Vector3.Angle(p.forward, Vector3.right) < 1f);
        // After release and 2 s of settling, a further second moves nothing, and the camera sits
        // 30 units straight above the player.
        Play.Run("release MoveJoystick", "wait 2");
        x = p.position.x;
        Play.Run("wait 1");
        Assert.Equal(new Vector3(x, 0f, 0f), p.position);
        Assert.True(Vector3.Distance(new Vector3(x, 30f, 0f), GameObject.Find("MainCamera").transform.position) < 0.01f);
    }

    [Fact]
    public void TouchDragMovesThePlayerTowardTheDragAndItStopsWithoutTouch()
    {
        Play.Level();
        Transform p = Game.Get<Player>().transform;
        // Dragging 100 px up the screen moves the player along +z only. After release and 3 s it
        // no longer moves.
        Play.Run("press TouchControls 800 500", "drag TouchControls 800 600", "wait 1");
        Assert.True(p.position.z > 5f);
        Assert.Equal(0f, p.position.x);
        Play.Run("release TouchControls", "wait 3");
        Vector3 at = p.position;
        Play.Run("wait 2");
        Assert.Equal(at.z, p.position.z, 2);
    }

    [Fact]
    public void AimJoystickTurnsThePlayerAndFiresABurstAtMostOncePerFireRateWithItsSound()
    {
        Play.Level();
        Transform p = Game.Get<Player>().transform;
        ParticleSystem w = Play.Find<ParticleSystem>("Weapon1");
        Play.Run("press AimJoystick 1720 200", "drag AimJoystick 1720 300");
        Assert.True(Vector3.Angle(p.forward, Vector3.forward) < 1f);
        // Pushing the aim stick up turns the ship to +z and fires a 3-particle burst with its Shot
        // sound. No new burst comes by 0.2 s but one comes by 0.3 s, so the fire interval lies
        // between the two, and none comes after release.
        Assert.Equal(3, w.emitted);
        Assert.Contains("playing Shot", Example.Show());
        Play.Run("wait 0.2");
        Assert.Equal(3, w.emitted);
        Play.Run("wait 0.1");
        Assert.Equal(6, w.emitted);
        Play.Run("release AimJoystick", "wait 1");
        Assert.Equal(6, w.emitted);
    }

    [Fact]
    public void FireButtonTurnsThePlayerToTheGroundPointUnderThePointerAndFiresWhileHeld()
    {
        Play.Level();
        Transform p = Game.Get<Player>().transform;
        ParticleSystem w = Play.Find<ParticleSystem>("Weapon1");
        // Holding the fire button at screen point (1500, 540) turns the ship to +x and keeps
        // firing, at least two bursts in 0.5 s. Release stops the firing.
        Play.Run("press FireButton 1500 540", "wait 0.5");
        Assert.True(Vector3.Angle(p.forward, Vector3.right) < 1f);
        Assert.True(w.emitted >= 6);
        Play.Run("release FireButton");
        int n = w.emitted;
        Play.Run("wait 1");
        Assert.Equal(n, w.emitted);
    }

    [Fact]
    public void AutoFireTurnsThePlayerToAnEnemyInRangeAndItsMarkerTakesTheTarget()
    {
        Play.Level();
        Play.Run("wait 3");
        Transform p = Game.Get<Player>().transform;
        Transform e = GameObject.Find("Enemy1(Clone)").transform;
        SpriteRenderer marker = Play.Find<SpriteRenderer>("AutoFireMarker");
        // With an enemy present after 3 s, auto fire turns the ship to it within 2 degrees and
        // fires. The marker moves onto the target, tinted red.
        Play.Run("press AutoFireButton", "wait 2");
        Assert.True(Vector3.Angle(p.forward, e.position - p.position) < 2f);
        Assert.True(Play.Find<ParticleSystem>("Weapon1").emitted > 0);
        Assert.True((marker.transform.position - e.position).magnitude < 0.1f);
        Assert.Equal(Color.red, marker.color);
    }

    [Fact]
    public void AimModeButtonsSaveTheModeAndAutoFireShowsOnlyInAutoFireMode()
    {
        Play.Level();
        Play.Run("click PauseButton", "click SettingsTabButton", "click JoystickModeButton", "click ResumeButton", "wait 0.5");
        Assert.Equal(AimFireMode.Joystick, Data.aimFireMode);
        Assert.Null(GameObject.Find("AutoFireButton"));
        Play.Run("click PauseButton", "click SettingsTabButton", "click AutoFireModeButton", "click ResumeButton", "wait 0.5");
        Assert.Equal(AimFireMode.AutoFire, Data.aimFireMode);
        Assert.NotNull(GameObject.Find("AutoFireButton"));
    }
}
