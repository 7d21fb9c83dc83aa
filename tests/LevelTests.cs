/*
 * One end-to-end run of a built level: walk through the start, fire the hook at the wall ahead,
 * jump to let go and walk on to the finish. It then checks that the hook is back under pysy, that
 * the timer moved, and that the end screen shows the same time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
    [Fact]
    public void TheLevelPlaysThroughTheStartTheHookAndTheFinish()
    {
        Level level = Level.Build();
        Level.Hold(KeyCode.W, 1f);
        Level.Press(KeyCode.Mouse0);
        Engine.Frames(4f);
        Assert.Equal(new Vector3(0, 1.7f, 29.5f), level.hookkohta.transform.position);
        Assert.True(level.player.transform.position.z > 8);
        Level.Press(KeyCode.Space);
        Level.Hold(KeyCode.W, 3f);
        Assert.Equal(level.pysy.transform, level.hookkohta.transform.parent);
        Assert.NotEqual("0:00", level.timer.GetComponent<Text>().text);
        Assert.True(level.endUI.activeSelf);
        Assert.Equal(level.timer.GetComponent<Text>().text, level.endPlayerTime.GetComponent<Text>().text);
    }
}
