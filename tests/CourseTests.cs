/*
 * xUnit checks on the course in a built level: checkpoints becoming the respawn point, the timer
 * between the start and finish triggers, and the end screen with its highscore. Each test moves
 * the player by holding keys through Level.Hold and advances time with Engine.Frames, then reads
 * the shown Text of the timer and end-screen objects.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CourseTests
{
    static string Shown(GameObject g) => g.GetComponent<Text>().text;

    // Through the start trigger, a wait, then on through the finish.
    static Level Run(float wait)
    {
        Level level = Level.Build();
        // The cursor is locked first, so that the assertions can see the finish switch it back to
        // None and make it visible.
        Cursor.lockState = CursorLockMode.Locked;
        // One second of W passes the start trigger and four more reach the finish, so a wait of
        // 1.5 gives 0:04 and no wait gives 0:03 in the highscore test.
        Level.Hold(KeyCode.W, 1f);
        Engine.Frames(wait);
        Level.Hold(KeyCode.W, 4f);
        return level;
    }

    [Fact]
    public void CheckpointsRegisterOnceAndContinuePutsThePlayerAtTheLastOne()
    {
        Level level = Level.Build();
        GameManager manager = level.gameManager.GetComponent<GameManager>();
        Level.Hold(KeyCode.W, 2f);
        Assert.Equal(level.checkpoint1, manager.CurrentRespawnPoint);
        Level.Hold(KeyCode.W, 1.5f);
        Assert.Equal(level.checkpoint2, manager.CurrentRespawnPoint);
        // Walking back to below z 7, past the first checkpoint, must not make it the respawn point
        // again.
        Level.Hold(KeyCode.S, 2.5f);
        Assert.True(level.player.transform.position.z < 7);
        Assert.Equal(level.checkpoint2, manager.CurrentRespawnPoint);

        // A velocity is set before continuing, so that the check below shows the continue zeroing
        // it.
        level.player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 3);
        level.continueGame.GetComponent<continueGameScript>().ContinueGame();
        Assert.Equal(level.checkpoint2.transform.position, level.player.transform.position);
        Assert.Equal(Vector3.zero, level.player.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void TheTimerRunsFromTheStartTriggerToTheFinishAndKeepsTheTime()
    {
        Level level = Level.Build();
        // Two seconds of standing still leave the timer at zero, because it only starts at the
        // start trigger.
        Engine.Frames(2f);
        Assert.Equal("0:00", Shown(level.timer));
        Level.Hold(KeyCode.W, 2f);
        Assert.Equal("0:01", Shown(level.timer));
        Level.Hold(KeyCode.W, 3f);
        // Frames after the finish leave the time at 0:03, which shows that the timer stopped
        // there.
        Engine.Frames(2f);
        Assert.Equal("0:03", Shown(level.timer));
    }

    [Fact]
    public void TheFinishShowsTheEndScreenWithNewHighscoreOnTheFirstAndAFasterRunAndTheBestTimeOnASlowerOne()
    {
        // Stored prefs are wiped, so the first run counts as a new highscore.
        PlayerPrefs.DeleteAll();
        Level level = Run(1.5f);
        Assert.True(level.endUI.activeSelf);
        Assert.Equal("0:04", Shown(level.endPlayerTime));
        Assert.Equal("New Highscore!", Shown(level.endBestTime));
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);

        level = Run(0);
        Assert.Equal("0:03", Shown(level.endPlayerTime));
        Assert.Equal("New Highscore!", Shown(level.endBestTime));
        // The faster run's own time is the one stored under Highscore.
        Assert.Equal(level.timer.GetComponent<Timer>().PlayerTime, PlayerPrefs.GetFloat("Highscore"));

        level = Run(1.5f);
        Assert.Equal("0:04", Shown(level.endPlayerTime));
        Assert.Equal("0:03", Shown(level.endBestTime));
        Assert.Equal("0:03", Shown(level.highscore));
    }
}
