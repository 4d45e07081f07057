// Stand-in for the Google Play games plug-in: signs in at once, keeps and prints leaderboards.
using System.Collections.Generic;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayConnection {
    public static readonly GooglePlayConnection Instance = new();
    public static GPConnectionState State;
    public void Connect() => State = GPConnectionState.STATE_CONNECTED;
}

public class GooglePlayManager {
    public static readonly GooglePlayManager Instance = new();
    public readonly Dictionary<string, long> scores = new();
    public void SubmitScoreById(string leaderboardId, long score) => scores[leaderboardId] = score;
    public void ShowLeaderBoardsUI() => Debug.Log("Google Play leaderboard " + string.Join(", ", scores));
}
