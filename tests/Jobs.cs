/*
 * Runs the program's jobs under xUnit. Each test gets a fresh Jobs instance, whose constructor
 * resets the engine's static state, marks Google Play disconnected, routes HTTP through a loopback
 * proxy the tests do not serve, and builds a new level. Tests then drive frames with Program.Run
 * and check the snail, the scores and the leaderboards.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// One class: the engine's state is static, so the tests run one at a time.
public class Jobs {
    readonly SnailEnamy snail;

    public Jobs() {
        // Reset leaves GooglePlayConnection.State alone, so the next line sets it.
        Engine.Reset();
        GooglePlayConnection.State = GPConnectionState.STATE_DISCONNECTED;
        // DefaultProxy is static, so a proxy set by one test would carry into later tests unless
        // the constructor sets it again.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
        snail = Program.BuildLevel();
    }

    /// <summary>
    /// The frog reuses the level's object. Other tags get a new object at (3, 1), whose box
    /// collider goes to the snail's OnTriggerEnter2D.
    /// </summary>
    GameObject Touch(string tag) {
        GameObject other = tag == "frog" ? Program.frog : Program.Spawn(tag, 3, 1);
        snail.gameObject.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
        return other;
    }

    [Fact]
    public void TheStartPlaysTheJobsOnAndroid() {
        // Main builds its own level, so the constructor's objects are cleared first; the
        // redirected Console also catches Debug.Log.
        Engine.Reset();
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Program.Main(new[] { "Android" });
        Assert.Equal("""
            Android, signed in: True
            Snail 1 walks to the end and back to x 3.4, facing -1, out of play 3.4
            Stomped: style 1; kicked off the ledge to 8.4, frog out: score 100
            Stopped, 6 s later style 0, shell False; Again: call False, then True
            Google Play leaderboard [best_score, 100]

            """, output.ToString());
    }

    [Fact]
    public void AKickGoesAwayFromThePlayerAndKeepsTheShellSliding() {
        Program.Run(0.1f);
        // Puts the player far to the snail's right; the kicked shell is expected to end left of
        // its start.
        PlayerMoving.instance.transform.position = new Vector3(20, 1, 0);
        snail.Die();
        Assert.True(snail.amin.GetBool("issnail"));
        Program.Run(4.5f);
        snail.Die();
        Program.Run(1);
        Assert.Equal(2, snail.CheckStyle());
        // Compared within 0.01 to absorb float drift over the frames.
        Assert.Equal(-7.9f, snail.transform.position.x, 0.01f);
    }

    [Fact]
    public void ContactsTurnOrKnockOutAndThePointsReachTheBoard() {
        Program.Run(0.1f);
        Touch("Player");
        Touch("chong");
        Assert.Equal(-1, snail.transform.localScale.x);
        snail.Die();
        snail.Die();
        GameObject cactus = Touch("cactus");
        Touch("saudo");
        Touch("frog");
        Assert.Equal(1, snail.transform.localScale.x);
        Assert.False(Program.frog.GetComponent<FlogEnamy>().enabled);
        Assert.Equal(1, Uimanager.instance.nowenmylength);
        Program.Run(0.1f);
        // The engine's bool is false for a removed object, so by now the cactus was destroyed and
        // dropped in a frame.
        Assert.False(cactus);
        snail.Die();
        Touch("chong");
        Assert.False(snail.enabled);
        LeaderboardController.Instance.ShowLeaderboar();
        // After Reset the platform is LinuxPlayer, so the score goes to Social and not to Google
        // Play.
        Assert.Equal(200, Social.scores["best_score"]);
        PlayerPrefs.SetInt("MAX_SCORE", 500);
        // The new total stays below the stored 500, so MAX_SCORE keeps 500.
        Uimanager.instance.UpDateData(100, 0);
        Assert.Equal(500, PlayerPrefs.GetInt("MAX_SCORE"));
    }

    [Fact]
    public void SignedInOnAndroidTheStartSubmitsTheBestScore() {
        Application.platform = RuntimePlatform.Android;
        GooglePlayConnection.State = GPConnectionState.STATE_CONNECTED;
        PlayerPrefs.SetInt("MAX_SCORE", 250);
        // One frame runs Start on the fresh behaviours.
        Program.Run(0.1f);
        Assert.Equal(250, GooglePlayManager.Instance.scores["best_score"]);
    }

    [Fact]
    public void ElsewhereAnAnswerSignsInAndReportsAndAFailureDoesNothing() {
        PlayerPrefs.SetInt("MAX_SCORE", 250);
        Program.Run(0.2f);
        // With the unserved proxy the request fails, so nothing is reported.
        Assert.Empty(Social.scores);
        // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Answers one request with an empty 200 response, so EnsureSuccessStatusCode passes.
        Task.Run(() => {
            using Socket socket = listener.AcceptSocket();
            socket.Receive(new byte[4096]);
            socket.Send("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n"u8);
        });
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        // A second controller, whose Start runs in the next frames with the new proxy.
        new GameObject().AddComponent<LeaderboardController>().idLeaderboardIOS = "best_score";
        Program.Run(0.2f);
        listener.Stop();
        Assert.True(Social.localUser.authenticated);
        Assert.Equal(250, Social.scores["best_score"]);
    }
}
