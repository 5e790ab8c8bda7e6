/*
 * Loads a page of the high-score table from a web endpoint and writes rank, name and score into
 * three Text fields. It can also post a score along with an MD5 hash of ID, name, score and
 * secretKey, concatenated in that order. Callers set the name and score with SetName and SetScore
 * before PostScores(ID), because the coroutine reads those fields when it starts. Page 0 is loaded
 * at startup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HSController : MonoBehaviour
{
    public Text HSLine;
    public Text HSName;
    public Text HSScore;

    int score;

    string secretKey = "YOUR_SECRET_KEY";
    public string highscoreURL = "http://scores.example/highscores123456789/display.php?";
    string playerName = "player";

    void Start()
    {
        StartCoroutine(GetScores(0));
    }

    IEnumerator PostScores(string ID, string name, int score)
    {
        string hash = MD5Test.Md5Sum(ID + name + score + secretKey);
        {
            string post_url = "Demo VersionID=" + ID + "&name=" + WWW.EscapeURL(name) + "&score=" + score + "&hash=" + hash;
            
            // Post the URL to the site and create a download object to get the result.
            WWW hs_post = new WWW(post_url);
            yield return hs_post; // Wait until the download is done

            if (hs_post.error != null)
            {
                print("There was an error posting the high score: " + hs_post.error);
            }
        }
    }

    IEnumerator GetScores(int page)
    {
        // WaitForSecondsRealtime ignores Time.timeScale, so this one-second delay still passes
        // while the game is paused.
        yield return new WaitForSecondsRealtime(1);

        HSLine.text = "";
        HSName.text = "";
        HSScore.text = "";

        highscoreURL = "http://scores.example/highscores123456789/display.php?page=" + page;

        //Checks the server side php script to get a list of names with high scores.
        // Prints out a nice list.
        WWW hs_get = new WWW(highscoreURL);
        yield return hs_get;

        // Records are split on "<%%>", and then the same array is reused to split each record's
        // fields on "<&&>". For example, "1<&&>abc<&&>50<%%>" shows "1.", "abc" and "50". A record
        // with fewer than three non-empty fields throws and ends the coroutine.
        string[] splitter = new string[] { "<%%>" };
        string[] lines = hs_get.text.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
        splitter[0] = "<&&>";

        if (hs_get.error != null)
        {
            print(highscoreURL);
            print("There was an error getting the high score: " + hs_get.error);
            HSName.text = "There was an error getting the high score\nPlease check your internet connection";
        }
        else
        {
            foreach (string line in lines)
            {
                string[] parsed = line.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
                HSLine.text += parsed[0] + ".\n";
                HSName.text += parsed[1] + "\n";
                HSScore.text += parsed[2] + "\n";
            }                
        }
    }

    /// <summary>
    /// GetScoreTable loads the given page, and ResetScoreTable reloads page 0.
    /// </summary>
    public void GetScoreTable(int page)
    {
        StartCoroutine(GetScores(page));
    }

    public void ResetScoreTable()
    {
        StartCoroutine(GetScores(0));
    }

    public void SetScore(int scoreInput)
    {
        score = scoreInput;
    }

    public void SetName(string playerNameInput)
    {
        playerName = playerNameInput;
    }

    /// <summary>
    /// Posts whatever name and score were last set; the defaults are "player" and 0.
    /// </summary>
    public void PostScores(string ID)
    {
        StartCoroutine(PostScores(ID, playerName, score));
    }
}
