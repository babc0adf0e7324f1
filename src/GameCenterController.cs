using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;

public class GameCenterController : MonoBehaviour 
{
    static Action<bool> OnAuthComplete;

    // Use this for initialization
    void Start () 
    {
        // Activate makes Play Games the Social platform before Social.localUser is used in Login.
        PlayGamesPlatform.Activate();

        // The configuration is built and initialised before sign-in, which is why Login runs last.
        GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().RequireGooglePlus().Build();

        PlayGamesPlatform.InitializeInstance(config);

        // recommended for debugging:
        PlayGamesPlatform.DebugLogEnabled = true;

        Login();
    }

    void Login()
    {
        // The callback only logs the result. Nothing else here reads it.
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                Debug.Log("Login Successful");
                return;
            }
            else
            {
                Debug.Log("Login Failed");
                return;
            }
                
                
        });
    }

    public static void ReportToGameCenter(long score)
    {

    }

    public static void ReportProgress(string achievement, double progress)
    {
    }

    public void ShowLeaderboards()
    {
    }

    public void ShowAchievements()
    {
    }
}
