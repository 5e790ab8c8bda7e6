/*
 * Tests of the MD5 score signature, the online score table and its paging. The table test serves a
 * file of scores from a local TcpListener, set as HttpClient's default proxy, so the game's WWW
 * requests reach it, and it uses Until because those requests finish in real time.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using static Play;

public class ScoreTests
{
    [Fact]
    public void Md5SumIsTheLowerCaseHexDigestThatSignsAPostedScore()
    {
        // Digest from md5sum of the same bytes.
        Assert.Equal("184b8247cd7f2de2ad5f0cb49b265694", MD5Test.Md5Sum("dev1Anne120YOUR_SECRET_KEY"));
    }

    /// <summary>The end panel with its online table, as a finished game shows it.</summary>
    static void OnlineTable()
    {
        Fresh();
        QuickStart(singlePlayer: true);
        // Shows the end panel for a 1000-point game and opens its online scores.
        Find("EndGameMenu").BroadcastMessage("Appear", 1000f);
        Do("click", "ShowOnlineScores");
    }

    [Fact]
    public void OnlineScoresComeFromTheServerAPageAtATimeAndSayWhenItCannotBeReached()
    {
        string scores = Path.GetTempFileName();
        // Fifteen lines "Player i" with scores 2000 minus 10i, from 1990 down to 1850.
        File.WriteAllLines(scores, Enumerable.Range(1, 15).Select(i => "Player " + i + " " + (2000 - i * 10)));
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        _ = ScoreServer.Serve(listener, scores);
        IWebProxy proxy = HttpClient.DefaultProxy;
        // Every HttpClient created from here on, including those WWW creates, goes through the
        // local server; the finally block restores the previous proxy.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        try
        {
            OnlineTable();
            Until(() => Text("HSName") != "");
            // Page 1 holds entries 1 to 10, and page 2 holds the remaining 11 to 15.
            Assert.Equal(string.Concat(Enumerable.Range(1, 10).Select(i => i + ".\n")), Text("HSLine"));
            Assert.StartsWith("Player 1\nPlayer 2\n", Text("HSName"));
            Assert.StartsWith("1990\n1980\n", Text("HSScore"));
            Do("click", "NextPage");
            Assert.Equal("2", Text("PageNumber"));
            Wait(1.1f);
            Until(() => Text("HSName") != "");
            Assert.Equal("11.\n12.\n13.\n14.\n15.\n", Text("HSLine"));
            Do("click", "PreviousPage");
            Do("click", "PreviousPage");
            Assert.Equal("1", Text("PageNumber"));
            Do("type", "PageNumber", "250");
            // A typed 250 is clamped to 100, and the request URL asks for page 99, one less than
            // the page shown.
            Assert.Equal("100", Text("PageNumber"));
            Wait(2);
            Assert.Equal("http://scores.example/highscores123456789/display.php?page=99", Get<HSController>("EndGameCanvas").highscoreURL);

            listener.Stop();
            Do("click", "NextPage");
            Wait(1.1f);
            Until(() => Text("HSName") != "");
            // With the listener stopped, the names show an error and the line numbers are empty.
            Assert.StartsWith("There was an error getting the high score", Text("HSName"));
            Assert.Equal("", Text("HSLine"));
        }
        finally
        {
            HttpClient.DefaultProxy = proxy;
            listener.Stop();
            File.Delete(scores);
        }
    }

    [Fact]
    public void ATypedPageIsClampedToOneToAHundredAndTextThatIsNoNumberKeepsThePage()
    {
        OnlineTable();
        Do("type", "PageNumber", "7");
        Assert.Equal("7", Text("PageNumber"));
        Do("type", "PageNumber", "abc");
        // Text that is not a number leaves page 7 as it was, and 0 clamps to 1.
        Assert.Equal("7", Text("PageNumber"));
        Do("type", "PageNumber", "0");
        Assert.Equal("1", Text("PageNumber"));
        Do("click", "PreviousPage");
        // Previous stays on page 1 and Next stays on page 100.
        Assert.Equal("1", Text("PageNumber"));
        Do("type", "PageNumber", "250");
        Do("click", "NextPage");
        Assert.Equal("100", Text("PageNumber"));
    }
}
