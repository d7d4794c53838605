/*
 * Runs a level's countdown timer, shows it as mm:ss and ends the level as a crash, a timeout or a
 * clear. Update lowers the time until the level is clear, then checks the crash, timeout and
 * parked flags in that order and calls the matching end method. Each end method sets one outcome
 * flag and clears the other two. It shows its canvas only if the other result canvas is not
 * already active, pauses audio and slows time. A clear also marks the next level's entry in a
 * saved bool array.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScript : MonoBehaviour
{
    #region Game Variables
    public bool LevelCountName = false;
    public int _levelCount = 1;
    public float _levelTimeLeft = 120.0f;
    public bool isCrashed = false;
    public bool isClear = false;
    public bool isOutOfTime = false;
    public bool carParked = false;
    public Text timeText;
    public GameObject clearCanvas;
    public GameObject finishCanvas;
    public GameObject UI;
    #endregion

    #region private variables
    private int min;
    private int sec;
    #endregion

    #region Unity functions
    /// <summary>
    /// End methods leave timeScale slowed, so it is reset to normal speed here.
    /// </summary>
    void Awake()
    {
        Time.timeScale = 1;
    }
    
    void Start()
    {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if(LevelCountName)
        {
            string[] split = Application.loadedLevelName.Split('_');
            // Turns the scene name into a zero-based index, as the decrement below does: "Level_5"
            // gives split[1] = "5" and _levelCount = 4.
            _levelCount = int.Parse(split[1]) - 1;
            return;
        }
        _levelCount--;
    }

    void Update()
    {
        // The cast happens before the division: 125.7 seconds becomes 125, so min = 2 and sec = 5.
        min = (int)_levelTimeLeft / 60;
        sec = (int)_levelTimeLeft % 60;
        // Once the level is clear, the timer stops.
        if (!isClear)
        {
            if (_levelTimeLeft > 0)
            {
                _levelTimeLeft -= Time.deltaTime;
            }
            else
            {
                // Clamped so the display never goes negative, and GameOutOfTime is then called
                // every frame.
                _levelTimeLeft = 0;
                GameOutOfTime();
            }
        }
        timeText.text = FormatTime();
        // A crash takes priority over a timeout, and a timeout over parking.
        if(isCrashed)
        {
            GameCrashed();
        }
        else if (isOutOfTime)
        {
            GameOutOfTime();
        }
        else if(carParked)
        {
            GameClear();
        }
    }
    #endregion

    public void UpdateText()
    {
        timeText.text = FormatTime();
    }
    public void GameCrashed()
    {
        isCrashed = true;
        isClear = false;
        isOutOfTime = false;
        // If the clear canvas is already shown, its result stays on screen even though the flags
        // change.
        if (!clearCanvas.active)
        {
            finishCanvas.active = true;
            UI.active = false;
            AudioListener.pause = true;
            Time.timeScale = 0.3000001f;
        }
    }

    public void GameOutOfTime()
    {
        isOutOfTime = true;
        isClear = false;
        isCrashed = false;
        if (!clearCanvas.active)
        {
            finishCanvas.active = true;
            UI.active = false;
            AudioListener.pause = true;
            Time.timeScale = 0.3000001f;
        }
    }
	public void GameClear()
	{
        isOutOfTime = false;
        isClear = true;
        isCrashed = false;
        if (!finishCanvas.active)
        {
            // Reads 20 saved flags, all false by default, where index _levelCount + 1 is the next
            // level.
            bool[] array = PlayerPrefsX.GetBoolArray("levelBlock", false, 20);
            Debug.LogError("array.Length" + array.Length + "*-* _levelCount: " + _levelCount +
                "array["+(_levelCount+1)+"] :"+ (_levelCount + 1 < array.Length ? array[_levelCount + 1].ToString() : "-") );
            // With _levelCount at 19 the index is out of range, so nothing is saved.
            if(array.Length>_levelCount + 1 && !array[_levelCount + 1])
            {

               
                array[_levelCount + 1] = true;
                PlayerPrefsX.SetBoolArray("levelBlock", array);
            }
            AudioListener.pause = true;
            clearCanvas.active = true;
            UI.active = false;
            Time.timeScale = 0.3000001f;
        }
    }
    #region Time
    /// <summary>
    /// Pads each part to two digits: min 2 and sec 5 give "02:05".
    /// </summary>
    public string FormatTime()
    {
        string timeString = string.Empty;
        if (min < 10)
        {
            timeString = "0" + min.ToString() + ":";
        }
        else
        {
            timeString = min.ToString() + ":";
        }
        if (sec < 10)
        {
            timeString += "0" + sec.ToString();
        }
        else
        {
            timeString += sec.ToString();
        }
        return timeString;
    }
    #endregion
}
