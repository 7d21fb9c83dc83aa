using System;
using UnityEngine;
using UnityEngine.UI;

// Plays the level with held keys: walk through the start trigger, fire the hook at the wall and
// let it pull, let go with Jump, walk into the finish.
Level level = Level.Build();
Level.Hold(KeyCode.W, 1f);
Console.WriteLine($"through the start trigger: player at {level.player.transform.position}, timer {level.timer.GetComponent<Text>().text}");
Level.Press(KeyCode.Mouse0);
Engine.Frames(4f);
Console.WriteLine($"hooked: hit point {level.hookkohta.transform.position}, joint Distance {level.player.GetComponent<distanceJoint3D>().Distance:F2}, player at {level.player.transform.position}");
Level.Press(KeyCode.Space);
Engine.Frames(1f);
Console.WriteLine($"let go: player at {level.player.transform.position}, hook home: {level.hookkohta.transform.parent == level.pysy.transform}");
Level.Hold(KeyCode.W, 3f);
Console.WriteLine($"finish: player at {level.player.transform.position}, timer {level.timer.GetComponent<Text>().text}");
Console.WriteLine($"end screen shown: {level.endUI.activeSelf}, time {level.endPlayerTime.GetComponent<Text>().text}, best {level.endBestTime.GetComponent<Text>().text}");
