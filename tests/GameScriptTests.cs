/*
 * Tests GameScript through the stub engine. Level builds a script whose fields are set as the
 * scene would set them, resets the shared statics and the saved unlock slots, and sends Awake and
 * Start. Each test then sets an outcome flag or the clock, sends Update or calls an outcome method
 * directly, and checks the HUD text, the two screens, audio pause, time scale and levelBlock
 * slots.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so the tests, which share the engine's statics, run one after another.
public class GameScriptTests
{
    // A level as the engine starts it: HUD shown, both screens hidden, nothing unlocked yet.
    static GameScript Level(int level = 1, string scene = null, float timeLeft = 120f)
    {
        // Statics outlive each test, so pause, frame time, scene name and all 20 unlock slots are
        // reset before every level.
        AudioListener.pause = false;
        Time.deltaTime = 0.1f;
        Application.loadedLevelName = scene;
        PlayerPrefsX.SetBoolArray("levelBlock", new bool[20]);
        var game = new GameScript
        {
            LevelCountName = scene != null, _levelCount = level, _levelTimeLeft = timeLeft, timeText = new Text(),
            clearCanvas = new GameObject(), finishCanvas = new GameObject(), UI = new GameObject { active = true }
        };
        game.SendMessage("Awake");
        game.SendMessage("Start");
        return game;
    }

    /// <summary>
    /// Either end screen must also hide the HUD, pause audio and set the time scale to exactly
    /// 0.3000001f.
    /// </summary>
    static void AssertScreens(GameScript game, bool clear, bool finish)
    {
        Assert.Equal(clear, game.clearCanvas.active);
        Assert.Equal(finish, game.finishCanvas.active);
        Assert.False(game.UI.active);
        Assert.True(AudioListener.pause);
        Assert.Equal(0.3000001f, Time.timeScale);
    }

    [Fact]
    public void HudCountsDownAsMinutesAndSeconds()
    {
        // With 1-second frames, 124.7 s left reads 02:05 and 123.7 s reads 02:04.
        var game = Level(timeLeft: 125.7f);
        Time.deltaTime = 1f;
        game.SendMessage("Update");
        Assert.Equal("02:05", game.timeText.text);
        game.SendMessage("Update");
        Assert.Equal("02:04", game.timeText.text);
        // UpdateText rebuilds the text from the time left without advancing the clock.
        game.timeText.text = null;
        game.UpdateText();
        Assert.Equal("02:04", game.timeText.text);
    }

    [Fact]
    public void LevelIndexComesFromSceneNameOrInspector()
    {
        // The index is one less than the level number, whether it comes from the scene name or the
        // inspector.
        Assert.Equal(4, Level(scene: "Level_5")._levelCount);
        Assert.Equal(2, Level(3)._levelCount);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
    }

    [Fact]
    public void CrashShowsFinishScreenAndAwakeResetsTimeScale()
    {
        var game = Level();
        game.isCrashed = true;
        game.SendMessage("Update");
        AssertScreens(game, clear: false, finish: true);
        // Starting another level puts the time scale back to 1.
        Level();
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void OutOfTimeShowsFinishScreenAtZero()
    {
        // At 0.1 s per frame, 0.25 s runs out on the third Update, and the HUD then reads 00:00
        // rather than a negative time.
        var game = Level(timeLeft: 0.25f);
        for (int frame = 0; frame < 4; frame++) game.SendMessage("Update");
        AssertScreens(game, clear: false, finish: true);
        Assert.Equal("00:00", game.timeText.text);
    }

    [Fact]
    public void ParkingShowsClearScreenStopsTheClockAndUnlocksNextLevelButNoneAfterLast()
    {
        // Level 3 has index 2, and clearing it unlocks slot 3 only.
        var game = Level(3);
        game.carParked = true;
        game.SendMessage("Update");
        AssertScreens(game, clear: true, finish: false);
        bool[] expected = new bool[20];
        expected[3] = true;
        Assert.Equal(expected, PlayerPrefsX.GetBoolArray("levelBlock", false, 20));
        float timeLeft = game._levelTimeLeft;
        game.SendMessage("Update");
        Assert.Equal(timeLeft, game._levelTimeLeft);
        // Level 20 has index 19, so no slot 20 exists in the 20-slot array, and every slot stays
        // false.
        Level(20).GameClear();
        Assert.Equal(new bool[20], PlayerPrefsX.GetBoolArray("levelBlock", false, 20));
    }

    [Fact]
    public void CrashAfterClearLeavesFinishScreenHidden()
    {
        var game = Level();
        // Once the level is cleared, a later crash or timeout must not show the finish screen.
        game.GameClear();
        game.GameCrashed();
        game.GameOutOfTime();
        Assert.False(game.finishCanvas.active);
    }
}
