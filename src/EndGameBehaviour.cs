/*
 * Keeps a local high-score table in PlayerPrefs whose size is the number of scoreboard Text rows,
 * and shows it when a round ends. Start restores the saved name, loads the saved scores into slots
 * 1 to N and reads a per-device identifier. Appear merges one new score, saves and displays the
 * top N, enables the canvas and toggles the pause. While the canvas is enabled, Update scales the
 * panel up each frame until it reaches full size.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGameBehaviour : MonoBehaviour {

    public HSController hsc;

    /// <summary>
    /// Scale added per frame; it is frame-based, not time-based, so growing from 0 to 1 takes 50
    /// frames.
    /// </summary>
    float increment = 0.02f;
    string playerName = "Anonymous";
    string ID;

    public Text endGameText;

    int[] scoreTable;

    Canvas canvas;
    /// <summary>
    /// Starts at 0, so the panel grows from nothing the first time the canvas is enabled.
    /// </summary>
    float scale;
    public Text[] scoreBoardTexts;
    int scoreTableLength;

    public InputField nameField;

    // Use this for initialization
    void Start()
    {
        nameField.text = PlayerPrefs.GetString("HighScoreName");

        scoreTableLength = scoreBoardTexts.Length;

        canvas = GetComponent<Canvas>();

        // Slot 0, before the shown rows, holds the new score while sorting.
        scoreTable = new int[scoreTableLength + 1];
        for (int i = 0; i < scoreTableLength; i++)
        {
            // Saved keys NewScoreTable0 to NewScoreTable(N-1) fill slots 1 to N, and a missing key
            // reads as 0.
            scoreTable[i + 1] = PlayerPrefs.GetInt("NewScoreTable" + i, 0);
        }

        // ID is set only on Android and on platforms other than iPhone; on iPhone it stays null.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject clazz = new AndroidJavaObject("android.os.Build");
            ID = clazz.GetStatic<string>("SERIAL");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else
        {
            ID = SystemInfo.deviceUniqueIdentifier;
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (canvas.enabled)
        {
            if (scale < 1.0f)
            {
                scale += increment;
            }
            else
            {
                scale = 1.0f;
            }

            transform.localScale = new Vector3(scale, scale, scale);
        }
    }

    void Appear(float score)
    {
        // The ascending sort puts the lowest of n + 1 scores at index 0, where it drops off and the
        // next score goes. [100, 50, 20] plus 70 sorts to [20, 50, 70, 100] and saves 100, 70, 50.
        scoreTable[0] = Mathf.RoundToInt(score);
        System.Array.Sort(scoreTable);

        for (int i = 0; i < scoreTableLength; i++)
        {
            // Reading the sorted array from its end writes the rows highest first, and slot 0, the
            // lowest, is not saved.
            PlayerPrefs.SetInt("NewScoreTable" + i, scoreTable[scoreTableLength - i]);
            scoreBoardTexts[i].text = scoreTable[scoreTableLength - i].ToString("0,000.");
        }
        canvas.enabled = true;
        endGameText.text = "That shot got you " + score.ToString("0,000.") + " points!";

        MenuFunctionality.TogglePause();
    }

    public void SendScore()
    {
        endGameText.text = "You can only send scores if you buy the game.";
    }

    public void BuyGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.TelroTo.Gravitrators&hl=en");
    }
}
