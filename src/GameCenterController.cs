/*
 * Sets up Google Play Games as the active social platform at start and signs the user in. The
 * sign-in result decides whether saved data comes from the cloud or from local storage. Static
 * helpers let other scripts report scores and achievement progress, and two public methods open
 * the platform's leaderboard and achievement screens.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.UI;

public class GameCenterController : MonoBehaviour 
{
    static Action<bool> OnAuthComplete;

    // Use this for initialization
    void Start () 
    {
        // Activate must come first so that the Social calls below and in Login are routed to Play
        // Games.
        PlayGamesPlatform.Activate();

        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().RequireGooglePlus().Build();

        PlayGamesPlatform.InitializeInstance(config);

        // recommended for debugging:
        PlayGamesPlatform.DebugLogEnabled = true;

        Login();
    }

    void Login()
    {
        // The callback logs the result and boots the data: from the cloud when signed in, else from the local file.
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                Debug.Log("Login Successful");
                GooglePlayServicesSystems.OpenSavedGame("SavedGame");
                return;
            }
            else
            {
                Debug.Log("Login Failed");
                PersistentData.instance.LoadGameData(PersistentData.instance.difficulty);
                return;
            }
                
                
        });
    }

    /// <summary>
    /// Scores are not sent from here; the call is passed on to PersistentData, which does the
    /// reporting.
    /// </summary>
    public static void ReportToGameCenter(long score)
    {
        PersistentData.instance.ReportScoreToGooglePlay(score);
    }

    public static void ReportProgress(string achievement, double progress)
    {
        Social.ReportProgress(achievement, progress, (bool success) => {
            Debug.Log(success ? "Progress reported." : "Progress not reported.");
        });
    }

    public void ShowLeaderboards()
    {
        Social.ShowLeaderboardUI();
    }

    public void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }
}
