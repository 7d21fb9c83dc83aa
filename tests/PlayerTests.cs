/*
 * Exercises the player in a freshly built level: walking, jumping and the air swing, the hook's
 * flight, tether, reel and release, click-and-hold mode, the shot cooldown, spinners and pausing.
 * xUnit makes a new PlayerTests for each test, so the level field builds a fresh level each time.
 * The helper properties reach the hook script on the gun and the distance joint and audio on the
 * player. HookHome tells whether the hook object is back under pysy.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    readonly Level level = Level.Build();
    Rigidbody Body => level.player.GetComponent<Rigidbody>();
    RaycastDistancejoint Hook => level.gun.GetComponent<RaycastDistancejoint>();
    distanceJoint3D Joint => level.player.GetComponent<distanceJoint3D>();
    AudioSource Audio => level.player.GetComponent<AudioSource>();
    bool HookHome => level.hookkohta.transform.parent == level.pysy.transform;

    void Shoot(float seconds)
    {
        Level.Press(KeyCode.Mouse0);
        Engine.Frames(seconds);
    }

    [Fact]
    public void WalksOnTheGroundJumpsAndSwingsInTheAir()
    {
        // A short wait lets the player settle on the ground before it moves.
        Engine.Frames(0.2f);
        Level.Hold(KeyCode.D, 0.5f);
        Assert.InRange(Body.position.x, 2.2f, 2.6f);
        // Turned 90 degrees, the player walks along +x with W, so velocity.x should reach the walk
        // speed of 5.
        level.player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Level.Hold(KeyCode.W, 0.1f);
        Assert.Equal(5, Body.velocity.x, 1);
        Level.Press(KeyCode.Space);
        Engine.Frame();
        Assert.True(Body.velocity.y > 0.5f);
        Engine.Frames(1f);
        // A second jump, a second after the first, is held and released by hand across frames and
        // should again give upward velocity.
        Input.Hold(KeyCode.Space);
        Engine.Frame(false);
        Input.Release(KeyCode.Space);
        Engine.Frame(false);
        Engine.Frame();
        Assert.True(Body.velocity.y > 0.5f);

        // Raised to y 10 the player is in the air, where W only swings: over 0.02 s it should add
        // verticalswing times 0.4 times 0.02 to velocity.x.
        Body.position = new Vector3(0, 10, 0);
        Engine.Frame();
        float before = Body.velocity.x;
        Level.Hold(KeyCode.W, 0.02f);
        Assert.Equal(Joint.verticalswing * 0.4f * 0.02f, Body.velocity.x - before, 3);
    }

    [Fact]
    public void TheHookFliesToTheWallThenTethersAndPullsThePlayer()
    {
        Engine.Frames(0.2f);
        Level.Press(KeyCode.Mouse0);
        Assert.Equal("Shoot", level.gun.GetComponentInChildren<Animator>().state);
        Assert.Equal(new[] { level.hookShotAudio }, Audio.oneShots);
        Assert.True(Audio.isPlaying && Audio.loop && Audio.clip == level.hookHuminaAudio);
        Vector3 muzzle = level.pysy.transform.position;
        Engine.Frame();
        // One frame moves the hook exactly hookSpeed away from the muzzle.
        Assert.Equal(Hook.hookSpeed, Vector3.Distance(muzzle, level.hookkohta.transform.position), 3);

        // 2.9 more seconds bring the hook to the wall face at z 29.5, where it tethers.
        Engine.Frames(2.9f);
        Vector3 hookAt = level.hookkohta.transform.position;
        Assert.Equal(new Vector3(0, 1.7f, 29.5f), hookAt);
        Assert.True(Joint.enabled);
        Assert.Equal(Vector3.Distance(Body.position, hookAt), Joint.Distance, 1);
        // While the player is tethered, its own collider is off and bodi's is on;
        // JumpReleasesTheHook checks that they swap back.
        Assert.False(level.player.GetComponent<Collider>().enabled);
        Assert.True(level.bodi.GetComponent<Collider>().enabled);
        LineRenderer line = level.hookkohta.GetComponent<LineRenderer>();
        Assert.True(line.enabled);
        Assert.Equal(new[] { level.pysy.transform.position, hookAt }, line.positions);

        float z = Body.position.z;
        Engine.Frames(1f);
        Assert.True(Body.position.z > z + 4);
        // Pulled 5 units back, the player should be held to within 0.05 of the joint length after
        // one frame.
        Body.position -= new Vector3(0, 0, 5);
        Engine.Frame();
        Assert.True(Vector3.Distance(Body.position, hookAt) < Joint.Distance + 0.05f);
    }

    [Fact]
    public void ReelingPullsInAndDrainsThePullBarWhichRefillsOnHookableAndOnTheGround()
    {
        Shoot(4f);
        float z = Body.position.z;
        Level.Hold(KeyCode.Mouse1, 0.3f);
        Assert.True(Body.position.z > z + 1);
        // Reeling for 0.3 s drains maxVeto to between 0.4 and 0.9, and the pull bar shows the same
        // fraction.
        Assert.InRange(Hook.maxVeto, 0.4f, 0.9f);
        Assert.Equal(Hook.maxVeto, level.pullBar.fillAmount, 1);
        float drained = Hook.maxVeto;
        // Without reeling, it refills by more than 0.2 in 0.2 s; after the jump, being on the
        // ground brings it back to 1.
        Engine.Frames(0.2f);
        Assert.True(Hook.maxVeto > drained + 0.2f);
        Level.Press(KeyCode.Space);
        Engine.Frames(0.5f);
        Assert.Equal(1, Hook.maxVeto);
    }

    [Fact]
    public void JumpReleasesTheHook()
    {
        Shoot(4f);
        Level.Press(KeyCode.Space);
        Assert.True(HookHome);
        Assert.False(Joint.enabled);
        Assert.False(level.hookkohta.GetComponent<LineRenderer>().enabled);
        Assert.True(level.player.GetComponent<Collider>().enabled);
        Assert.False(level.bodi.GetComponent<Collider>().enabled);
        Assert.Equal(level.hookedAudio, Audio.oneShots.Last());
    }

    [Theory]
    [InlineData(-90)]
    [InlineData(180)]
    public void ANotHookableSurfaceOrAMissReleasesWithTheReleaseSound(float facing)
    {
        level.player.transform.rotation = Quaternion.Euler(0, facing, 0);
        Shoot(1f);
        Assert.True(HookHome);
        Assert.False(Joint.enabled);
        Assert.Equal(level.hookedAudio, Audio.oneShots.Last());
    }

    [Fact]
    public void InClickAndHoldModeLettingGoOfFire1ReleasesAndJumpNeitherReleasesNorJumps()
    {
        // In this mode Mouse0 stays held, so the hook is kept until the button is let go.
        level.pauseMenu.GetComponent<PauseMenu>().ClickAndHold = true;
        Input.Hold(KeyCode.Mouse0);
        Engine.Frames(3f);
        Level.Press(KeyCode.Space);
        Engine.Frame();
        Assert.True(Joint.enabled);
        Assert.True(Body.velocity.y < 0.5f);
        Input.Release(KeyCode.Mouse0);
        Engine.Frame();
        Assert.True(HookHome);
        Assert.False(Joint.enabled);
    }

    [Fact]
    public void ASecondShotWithinTheCooldownIsRefused()
    {
        // Console output is captured so that the cooldown message can be seen; the refused second
        // shot leaves the hook more than 1 away from the muzzle.
        var log = new StringWriter();
        Console.SetOut(log);
        Shoot(0.1f);
        Shoot(0.02f);
        Assert.Contains("shoot CD!", log.ToString());
        Assert.True(Vector3.Distance(level.pysy.transform.position, level.hookkohta.transform.position) > 1);
    }

    [Fact]
    public void HookedToASpinnerThePlayerOrbitsTheHookAndIsLetGoASecondLater()
    {
        level.player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Level.Press(KeyCode.Mouse0);
        // Frames run until the hook script reports spinning, for at most 200 frames.
        for (int i = 0; i < 200 && !Hook.spinning; i++) Engine.Frame();
        Vector3 hookAt = level.hookkohta.transform.position;
        Vector3 from = (Body.position - hookAt).normalized;
        Engine.Frames(0.2f);
        Assert.True(Hook.spinning);
        // A dot product under 0.9 means the player's direction from the hook has turned by about
        // 26 degrees or more.
        Assert.True(Vector3.Dot(from, (Body.position - hookAt).normalized) < 0.9f);
        Engine.Frames(0.9f);
        Assert.False(Hook.spinning);
        Assert.True(HookHome);
    }

    [Fact]
    public void EscapePausesTheGameTheShotAndTheHookAudioThenResumes()
    {
        Shoot(0.5f);
        Level.Press(KeyCode.Escape);
        Engine.Frame();
        Vector3 hookAt = level.hookkohta.transform.position;
        // The pause shows as a timeScale of 0, stopped hook audio and a freed cursor.
        Assert.Equal(0, Time.timeScale);
        Assert.False(Audio.isPlaying);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Shoot(0.5f);
        // Firing while paused leaves the hook where it was.
        Assert.Equal(hookAt, level.hookkohta.transform.position);
        Level.Press(KeyCode.Escape);
        Engine.Frames(0.1f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Audio.isPlaying);
        Assert.NotEqual(hookAt, level.hookkohta.transform.position);
    }
}
