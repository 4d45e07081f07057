using UnityEngine;
using UnityEngine.Events;
using System.Collections;
#if UNITY_IOS
using UnityEngine.SocialPlatforms;
#endif
public class LeaderboardController : MonoBehaviour
{
    private static LeaderboardController instance;
    public string idLeaderboardADR;
    public string idLeaderboardIOS;
    public static LeaderboardController Instance
    {
        get
        {
            return instance;
        }
    }
    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Show_LeaderBoard_SignIn(false);
        }
        else
        {
            StartCoroutine(checkInternetConnection(isConnected =>
            {
                if (isConnected)
                {
                    Social.localUser.Authenticate(success => { submitHighScore(PlayerPrefs.GetInt("MAX_SCORE")); });
                }
            }));
        }
    }
    public void ShowLeaderboar()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Show_LeaderBoard_SignIn(true);
        }
        else
        {
            submitHighScore(PlayerPrefs.GetInt("MAX_SCORE"));
            showLeaderBoardsUI();
        }
    }
    IEnumerator checkInternetConnection(System.Action<bool> action)
    {
        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error != null)
        {
            action(false);
        }
        else
        {
            action(true);
        }
    }
    private static System.Action<bool> dm;
    public void showLeaderBoardsUI()
    {
        Social.ShowLeaderboardUI();
        submitHighScore(PlayerPrefs.GetInt("MAX_SCORE"));
    }
    public void submitHighScore(int score)
    {
        Social.ReportScore(score, idLeaderboardIOS, delegate (bool yn)
             {
             });
    }

    private void Show_LeaderBoard_SignIn(bool show)
    {
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            GooglePlayManager.Instance.SubmitScoreById(idLeaderboardIOS, PlayerPrefs.GetInt("MAX_SCORE"));
            if (show)
            {
                GooglePlayManager.Instance.ShowLeaderBoardsUI();

            }
        }
        else
        {
            GooglePlayConnection.Instance.Connect();
        }
    }
}
