// Plays the engine's part for one level: dotnet run --project example -- LEVEL [crash|park] [SECONDS]
using System;
using UnityEngine;
using UnityEngine.UI;

// The script's scene fields are set by hand, with the HUD shown and both end screens hidden.
var game = new GameScript { timeText = new Text(), clearCanvas = new GameObject(), finishCanvas = new GameObject(), UI = new GameObject { active = true } };
// A non-numeric argument is taken as the scene name, and LevelCountName makes the script derive
// the index from it.
if (int.TryParse(args[0], out int level)) game._levelCount = level;
else (game.LevelCountName, Application.loadedLevelName) = (true, args[0]);
string outcome = args.Length > 1 ? args[1] : "";
float outcomeAt = args.Length > 2 ? float.Parse(args[2]) : 0;
game.SendMessage("Awake");
game.SendMessage("Start");
// Each pass is one 0.1-second frame, and the loop ends only when the clear or finish screen shows.
for (int frame = 0; !game.clearCanvas.active && !game.finishCanvas.active; frame++)
{
    // The outcome is set from frame outcomeAt / 0.1 on, and |= keeps it set, so SECONDS 3 sets it
    // from frame 30.
    if (frame * 0.1f >= outcomeAt)
    {
        game.isCrashed |= outcome == "crash";
        game.carParked |= outcome == "park";
    }
    // Scaling by timeScale slows the clock once the script changes the time scale.
    Time.deltaTime = 0.1f * Time.timeScale;
    game.SendMessage("Update");
    if ((frame + 1) % 100 == 0) Console.WriteLine($"{(frame + 1) / 10} s: {game.timeText.text}");
}
Console.WriteLine($"level index {game._levelCount}, HUD {game.timeText.text}, clear screen {game.clearCanvas.active}, " +
    $"finish screen {game.finishCanvas.active}, HUD shown {game.UI.active}, audio paused {AudioListener.pause}, time scale {Time.timeScale}");
// With nothing stored, this prints 20 zeros.
Console.WriteLine("levelBlock: " + string.Join(" ", Array.ConvertAll(PlayerPrefsX.GetBoolArray("levelBlock", false, 20), slot => slot ? 1 : 0)));
