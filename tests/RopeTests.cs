/*
 * Checks rope spawning with T through RopeSpwaning on the main camera, the stretch that RopeSizing
 * gives toward the player, and the player's AttachedToRope catch and jump release, each test in a
 * freshly built level.
 */
using System;
using UnityEngine;
using Xunit;

public class RopeTests
{
    readonly Level level = Level.Build();
    static GameObject Rope => GameObject.FindGameObjectWithTag("RopePrefab");

    [Fact]
    public void HoldingTSpawnsOneRopeAtTheHitPointAndDeleteRopeLetsTSpawnAnother()
    {
        Assert.Null(Rope);
        Level.Hold(KeyCode.T, 0.5f);
        GameObject first = Rope;
        // The rope spawns at the same wall point that the hook hits.
        Assert.Equal(new Vector3(0, 1.7f, 29.5f), first.transform.position);
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RopeSpwaning>().DeleteRope();
        // One frame passes so that the deletion takes effect before the check.
        Engine.Frame();
        Assert.Null(Rope);
        Level.Hold(KeyCode.T, 0.1f);
        Assert.NotNull(Rope);
        Assert.NotEqual(first, Rope);
    }

    [Fact]
    public void TheNewRopeTurnsToThePlayerAndStretchesToTwiceItsDistance()
    {
        Level.Hold(KeyCode.T, 0.1f);
        Transform attachPoint = Rope.GetComponent<RopeSizing>().AttachPoint.transform;
        Assert.Equal(Rope.transform, attachPoint.parent);
        Vector3 toPlayer = level.player.transform.position - attachPoint.position;
        // The rope's scale is twice the distance to the player, and a dot product near 1 means its
        // up axis lies along the line to the player, in either direction.
        Assert.Equal(2 * toPlayer.magnitude, Rope.transform.localScale.y, 2);
        Assert.Equal(1, Math.Abs(Vector3.Dot(Rope.transform.up, toPlayer.normalized)), 2);
    }

    [Fact]
    public void TheTriggerZoneCatchesARopeNotAWallAndJumpLetsGo()
    {
        AttachedToRope attached = level.player.GetComponent<AttachedToRope>();
        Rigidbody body = level.player.GetComponent<Rigidbody>();
        // Seven seconds of walking into the wall alone do not attach the player.
        Level.Hold(KeyCode.W, 7f);
        Assert.False(attached.attached);
        Level.Hold(KeyCode.S, 2f);
        Level.Hold(KeyCode.T, 0.1f);
        Level.Hold(KeyCode.W, 3f);
        Assert.True(attached.attached);
        Assert.False(body.useGravity);
        Vector3 caught = body.position;
        Engine.Frames(0.5f);
        // While attached, with gravity off, the player stays exactly where it was caught.
        Assert.Equal(caught, body.position);
        Level.Press(KeyCode.Space);
        Assert.False(attached.attached);
        Assert.True(body.useGravity);
    }
}
