/*
 * Tests the smaller rig scripts (raycastpiupiu, raycastshoot, testskriptforspringjoint,
 * TestipalleroDestroyer and the two line scripts) in a bare scene instead of a built level. The
 * constructor resets the engine and places a tagged main camera at the origin, a 10×10×1 wall
 * centred at z 10 and a player without gravity at z -5. Each test adds its script, then drives it
 * with key presses and frames.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class RigTests
{
    readonly GameObject player;

    // A camera at the origin looking at a wall 9.5 ahead, and a player without gravity behind it.
    public RigTests()
    {
        // The engine's state is static and xUnit makes a new instance for each test, so every test
        // starts from an empty scene.
        Engine.Reset();
        Level.Add("Camera", Vector3.zero, null, "MainCamera").AddComponent<Camera>();
        Level.Box(Level.Add("Wall", new Vector3(0, 0, 10)), new Vector3(10, 10, 1));
        player = Level.Add("Player", new Vector3(0, 0, -5), null, "Player");
        player.AddComponent<Rigidbody>().useGravity = false;
    }

    float HookDistance => Vector3.Distance(player.transform.position, GameObject.FindGameObjectWithTag("hookkohta").transform.position);

    [Fact]
    public void RaycastpiupiuSpawnsTheHookOutsideItsCooldownAndDrawsThePlayerToIt()
    {
        // The hook object given to Engine.Prefab serves as hookki; the test later finds its
        // SpringJoint on the hook that was spawned.
        GameObject prefab = Engine.Prefab(Level.Add("Hook", Vector3.zero, null, "hookkohta"));
        prefab.AddComponent<SpringJoint>();
        raycastpiupiu gun = player.AddComponent<raycastpiupiu>();
        gun.hookki = prefab;
        gun.shootpoint = Level.Add("Shootpoint", new Vector3(0, 0, 6)).transform;
        var log = new StringWriter();
        Console.SetOut(log);
        Level.Press(KeyCode.Mouse1);
        Engine.Frames(0.2f);
        // This second press, 0.2 s after the first, falls within the cooldown and should only log
        // "shoot CD!".
        Level.Press(KeyCode.Mouse1);
        Assert.Contains("shoot CD!", log.ToString());
        // The expected distance works out to 11 - 12 × 0.25 = 8 units.
        Assert.Equal(11 - 12 * 0.25f, HookDistance, 1);
        SpringJoint joint = GameObject.FindGameObjectWithTag("hookkohta").GetComponent<SpringJoint>();
        Assert.Equal(player.GetComponent<Rigidbody>(), joint.connectedBody);
        Assert.Equal(gun.conAnch, joint.connectedAnchor);
        Assert.Equal(gun.anchori, joint.anchor);
        Engine.Frames(1f);
        // After another second the joint has drawn the player to within 2.7 to 3 units of the
        // hook.
        Assert.InRange(HookDistance, 2.7f, 3f);
    }

    [Fact]
    public void RaycastshootFliesTheHookAddsOneSpringJointPullsOnLeftMouseAndDetachesOnSpace()
    {
        GameObject pysy = Level.Add("pysy", new Vector3(0, 0, -4));
        GameObject hook = Level.Add("hookkohta", Vector3.zero, null, "hookkohta");
        LineRenderer line = hook.AddComponent<LineRenderer>();
        player.AddComponent<raycastshoot>().pysy = pysy;
        Level.Press(KeyCode.Mouse1);
        Engine.Frames(1.4f);
        // Aimed straight along +z, the hook stops on the wall's near face at z 9.5, which is 10
        // minus half the wall's depth of 1.
        Assert.Equal(new Vector3(0, 0, 9.5f), hook.transform.position);
        Assert.Equal(new[] { pysy.transform.position, hook.transform.position }, line.positions);
        Level.Hold(KeyCode.Mouse0, 0.5f);
        // Holding the left mouse button for 0.5 s pulls the player from z -5 to z 0.
        Assert.Equal(0, player.transform.position.z, 3);
        Assert.Equal(Vector3.zero, hook.GetComponent<SpringJoint>().anchor);
        Level.Press(KeyCode.Space);
        // Space removes the SpringJoint and puts the hook back under pysy, at pysy's position.
        Assert.Null(hook.GetComponent<SpringJoint>());
        Assert.Equal(pysy.transform, hook.transform.parent);
        Assert.Equal(pysy.transform.position, hook.transform.position);
    }

    [Fact]
    public void EachBMovesTheFreeSpringBodyToTheAimedPointAndSwingsFromItAndNPullsTowardIt()
    {
        GameObject heiluri = Level.Add("heiluri", new Vector3(0, 0, -5));
        LineRenderer line = heiluri.AddComponent<LineRenderer>();
        SpringJoint joint = heiluri.AddComponent<SpringJoint>();
        testskriptforspringjoint swing = player.AddComponent<testskriptforspringjoint>();
        swing.heiluri = heiluri;
        swing.springyks = Level.Add("springyks", new Vector3(5, 5, 5));
        swing.springkaks = Level.Add("springkaks", new Vector3(-5, 5, 5));
        swing.springyks.AddComponent<Rigidbody>().useGravity = false;
        swing.springkaks.AddComponent<Rigidbody>().useGravity = false;
        // The second aim, 4.5 up, still hits the wall, whose half height is 5.
        foreach (Vector3 aimed in new[] { new Vector3(0, 0, 9.5f), new Vector3(0, 4.5f, 9.5f) })
        {
            // LookAt on a new Aim object turns the main camera toward the point to be hit.
            Camera.main.transform.LookAt(Level.Add("Aim", aimed).transform);
            Level.Press(KeyCode.B);
            Assert.Equal(aimed, joint.connectedBody.position);
            Assert.Equal(aimed, line.positions[1]);
            Engine.Frames(1f);
        }
        Level.Hold(KeyCode.N, 0.5f);
        // After 0.5 s of N the player ends exactly 5 from where it started and above y 1.
        Assert.Equal(5, Vector3.Distance(new Vector3(0, 0, -5), player.transform.position), 3);
        Assert.True(player.transform.position.y > 1);
    }

    [Fact]
    public void ThePalleroIsGoneThreeSecondsAfterItStartsOrAtTheNextRightClick()
    {
        GameObject timed = Level.Add("Pallero", Vector3.zero);
        timed.AddComponent<TestipalleroDestroyer>();
        // Using the object as a bool tells whether it has been destroyed: it is still there at 2.9
        // s and gone by 3.1 s.
        Engine.Frames(2.9f);
        Assert.True(timed);
        Engine.Frames(0.2f);
        Assert.False(timed);
        GameObject clicked = Level.Add("Pallero", Vector3.zero);
        clicked.AddComponent<TestipalleroDestroyer>();
        // One frame passes before the right click, so that the destroyer has run once.
        Engine.Frame();
        Level.Press(KeyCode.Mouse1);
        Assert.False(clicked);
    }

    [Fact]
    public void EachFrameTheLineScriptsRunTheLineFromTheGunToTheHook()
    {
        GameObject gun = Level.Add("Gun", new Vector3(1, 2, 3), null, "pysy");
        gun.AddComponent<Rigidbody>().useGravity = false;
        GameObject hook = Level.Add("Hook", new Vector3(4, 5, 6), null, "hookkohta");
        hook.AddComponent<ConfigurableJoint>();
        LineRenderer line = Level.Add("Line", Vector3.zero).AddComponent<LineRenderer>();
        line.gameObject.AddComponent<testscriptlinerender>();
        LineRenderer jointLine = Level.Add("JointLine", Vector3.zero).AddComponent<LineRenderer>();
        jointLine.gameObject.AddComponent<testlinerenderjoint>().hookkeri = hook.transform;
        Engine.Frame();
        // The gun moves between the frames, so the second frame must move both lines to its new
        // position.
        gun.transform.position = new Vector3(7, 8, 9);
        Engine.Frame();
        Assert.Equal(new[] { gun.transform.position, hook.transform.position }, line.positions);
        Assert.Equal(new[] { gun.transform.position, hook.transform.position }, jointLine.positions);
        Assert.Equal(gun.GetComponent<Rigidbody>(), hook.GetComponent<ConfigurableJoint>().connectedBody);
        // Both gun positions lie 3 from the hook on every axis, so (3, 3, 3) holds whichever frame
        // set the anchor.
        Assert.Equal(new Vector3(3, 3, 3), hook.GetComponent<ConfigurableJoint>().anchor);
    }
}
