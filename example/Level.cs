/*
 * Build empties the engine's scene and then creates one test level through Add and Box, setting
 * each component's fields the way the Inspector would. It builds the geometry first, then the
 * player with its camera, gun and hook parts, then the rope prefab and its spawner, the game
 * manager with two checkpoints, and finally the timer, highscore and end-screen UI with a start
 * and a finish trigger. No behaviour's Awake or Start runs during Build; they run in the first
 * Engine frame, so every field set here is in place by then. Hold and Press drive that frame loop
 * by keeping keys down for a span of time.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds one level as a Unity scene would (objects, components, tags, Inspector
/// values and hierarchy) and holds keys for the player loop.
/// </summary>
public class Level
{
    public GameObject player, gun, pysy, hookkohta, bodi, startTrigger, checkpoint1, checkpoint2, finish;
    public GameObject timer, highscore, endUI, endPlayerTime, endBestTime, pauseMenu, gameManager, continueGame, ropePrefab;
    public Image pullBar;
    public AudioClip hookShotAudio, hookHuminaAudio, hookedAudio;

    /// <summary>
    /// Position is in world space: the parent is set first, and the Transform.parent setter keeps
    /// the world position, then position is written through the world setter. For the gun, (0.4,
    /// 1.4, 0.5) under the camera at world (0, 1.7, 0) gives a local position of (0.4, -0.3, 0.5),
    /// with identity rotations and unit scales.
    /// </summary>
    public static GameObject Add(string name, Vector3 position, GameObject parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent == null ? null : parent.transform;
        g.transform.position = position;
        return g;
    }

    public static Collider Box(GameObject g, Vector3 size, bool isTrigger = false)
    {
        Collider c = g.AddComponent<Collider>();
        c.size = size;
        c.isTrigger = isTrigger;
        return c;
    }

    /// <summary>
    /// The key is held before the frames and released after them, so the first frame reports it as
    /// down and the next Frame after the release reports it as up. The seconds become
    /// Math.Round(seconds / 0.02) frames, so 1 s is 50 frames.
    /// </summary>
    public static void Hold(KeyCode key, float seconds)
    {
        Input.Hold(key);
        Engine.Frames(seconds);
        Input.Release(key);
    }

    /// <summary>
    /// 0.02 s is exactly one frame, so GetKeyDown and GetKey are both true for that single frame.
    /// </summary>
    public static void Press(KeyCode key) => Hold(key, 0.02f);

    // Ground, a hookable wall ahead, a notHookable wall to the left, a spinner to the right, and
    // the course: start trigger, two checkpoints, finish.
    public static Level Build()
    {
        // Reset must come first. It clears the engine's object list, and each GameObject
        // constructor adds itself to that list, so anything created earlier would drop out of the
        // scene.
        Engine.Reset();
        var level = new Level();
        Box(Add("Ground", new Vector3(0, -0.5f, 30), null, "Ground"), new Vector3(60, 1, 100));
        Box(Add("Wall", new Vector3(0, 5, 30), null, "hookable"), new Vector3(10, 10, 1));
        Box(Add("NotHookable", new Vector3(-15, 5, 0), null, "notHookable"), new Vector3(1, 10, 10));
        Box(Add("Spinner", new Vector3(15, 5, 0), null, "spinner"), new Vector3(1, 10, 10));

        level.player = Add("Player", new Vector3(0, 1, 0), null, "Player");
        level.player.AddComponent<Rigidbody>();
        Box(level.player, new Vector3(1, 2, 1));
        level.player.AddComponent<AudioSource>();
        GameObject camera = Add("Camera", new Vector3(0, 1.7f, 0), level.player, "MainCamera");
        camera.AddComponent<Camera>();
        level.gun = Add("Gun", new Vector3(0.4f, 1.4f, 0.5f), camera);
        level.pysy = Add("pysy", new Vector3(0.4f, 1.4f, 1f), level.gun);
        Add("Mesh", new Vector3(0.4f, 1.4f, 0.5f), Add("Model", new Vector3(0.4f, 1.4f, 0.5f), level.gun)).AddComponent<Animator>();
        level.hookkohta = Add("hookkohta", Vector3.zero, null, "hookkohta");
        level.hookkohta.AddComponent<LineRenderer>();
        level.bodi = Add("bodi", new Vector3(0, 1, 0), level.player);
        // The collider is switched off at once, so bodi exists but takes no part in collisions
        // until something enables it.
        Box(level.bodi, new Vector3(1, 2, 1)).enabled = false;
        GameObject zone = Add("TriggerZone", new Vector3(0, 2.25f, 0), level.player);
        Box(zone, new Vector3(1.2f, 0.5f, 1.2f), true);
        zone.AddComponent<PlayerTriggerZoneDetection>().ParentPlayer = level.player;

        level.pullBar = Add("PullBar", Vector3.zero).AddComponent<Image>();
        level.pauseMenu = Add("PauseMenu", Vector3.zero);
        level.pauseMenu.AddComponent<PauseMenu>();
        level.hookShotAudio = new AudioClip { name = "hookShot" };
        level.hookHuminaAudio = new AudioClip { name = "hookHumina" };
        level.hookedAudio = new AudioClip { name = "hooked" };

        PlayerMovement movement = level.player.AddComponent<PlayerMovement>();
        movement.jumpForce = 5;
        movement.horizontalSpeed = 5;
        movement.verticalSpeed = 5;
        movement.shotpoint = level.gun;
        // The joint is added disabled and with no hookkohta. The engine gives a disabled behaviour
        // neither Start nor FixedUpdate, so its Start only finds the hook point by the hookkohta
        // tag once it is enabled, and only then does the rope start to hold.
        level.player.AddComponent<distanceJoint3D>().enabled = false;
        level.player.AddComponent<spinnerScript>().spinME = Add("spinME", new Vector3(0, 1, 0), level.player).transform;
        level.player.AddComponent<AttachedToRope>();
        RaycastDistancejoint hook = level.gun.AddComponent<RaycastDistancejoint>();
        hook.Player = level.player;
        hook.hookkohta = level.hookkohta;
        hook.linePoint = level.pysy;
        hook.pysy = level.pysy;
        hook.bodi = level.bodi;
        hook.vetokuve = level.pullBar;
        hook.pausemenuT = level.pauseMenu.transform;
        hook.hookShotAudio = level.hookShotAudio;
        hook.hookHuminaAudio = level.hookHuminaAudio;
        hook.hookedAudio = level.hookedAudio;

        // The rope is marked as a prefab before its child is added. inScene also checks the
        // parent, so neither the rope nor its collider gets messages or is found by tag until
        // Instantiate makes a copy.
        level.ropePrefab = Engine.Prefab(Add("Rope", Vector3.zero, null, "RopePrefab"));
        level.ropePrefab.AddComponent<HingeJoint>();
        GameObject ropeCollider = Add("RopeCollider", Vector3.zero, level.ropePrefab, "Rope");
        Box(ropeCollider, new Vector3(0.2f, 1, 0.2f), true);
        // AttachPoint points inside the prefab. Instantiate remaps it, so each copy's RopeSizing
        // refers to that copy's own RopeCollider.
        level.ropePrefab.AddComponent<RopeSizing>().AttachPoint = ropeCollider;
        camera.AddComponent<RopeSpwaning>().RopePrefab = level.ropePrefab;

        level.gameManager = Add("GameManager", Vector3.zero, null, "GameManager");
        level.gameManager.AddComponent<GameManager>();
        level.continueGame = Add("ContinueGame", Vector3.zero);
        level.continueGame.AddComponent<continueGameScript>();
        // Course triggers sit along z: start at 3, checkpoints at 8 and 14, finish at 20. Walking
        // forward from the player's z of 0 crosses them in that order.
        level.checkpoint1 = level.Course("Checkpoint1", 8);
        level.checkpoint1.AddComponent<RespawnPointScript>().continuegameobject = level.continueGame.transform;
        level.checkpoint2 = level.Course("Checkpoint2", 14);
        level.checkpoint2.AddComponent<RespawnPointScript>().continuegameobject = level.continueGame.transform;

        level.timer = Add("Timer", Vector3.zero);
        level.timer.AddComponent<Text>();
        level.timer.AddComponent<Timer>();
        level.highscore = Add("Highscore", Vector3.zero);
        level.highscore.AddComponent<Text>();
        level.highscore.AddComponent<HighscoreScript>();
        level.endUI = Add("EndUI", Vector3.zero);
        level.endPlayerTime = Add("EndPlayerTime", Vector3.zero, level.endUI);
        level.endPlayerTime.AddComponent<Text>();
        level.endBestTime = Add("EndBestTime", Vector3.zero, level.endUI);
        level.endBestTime.AddComponent<Text>();
        GameObject ui = Add("UIManager", Vector3.zero);
        UIManager uiManager = ui.AddComponent<UIManager>();
        uiManager.EndPlayerTime = level.endPlayerTime;
        uiManager.EndBestTime = level.endBestTime;
        uiManager.EndUI = level.endUI;
        uiManager.Timer = level.timer;
        uiManager.Highscore = level.highscore;
        level.startTrigger = level.Course("StartTrigger", 3);
        level.finish = level.Course("Finish", 20);
        foreach (GameObject trigger in new[] { level.startTrigger, level.finish })
        {
            TimerStartAndStop startAndStop = trigger.AddComponent<TimerStartAndStop>();
            // Only the start trigger starts the timer; the finish gets false.
            startAndStop.TriggerStartsTimer = trigger == level.startTrigger;
            startAndStop.Timer = level.timer;
            startAndStop.UIManager = ui;
        }
        return level;
    }

    // A trigger across the course, low enough that the hook's ray passes over it.
    GameObject Course(string name, float z)
    {
        GameObject g = Add(name, new Vector3(0, 0.75f, z));
        Box(g, new Vector3(6, 1.5f, 1), true);
        return g;
    }
}
