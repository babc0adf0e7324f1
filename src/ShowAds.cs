using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded ads in the game: diamonds for watching, or a revive.
/// </summary>
public class ShowAds : MonoBehaviour
{
    //Diamonds given for a rewarded ad
    private const int adReward = 100;

    public void ShowRewardedAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleRewardedResult;
        Advertisement.Show("rewardedVideo", options);
    }

    public void ShowRevivalAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleRevivalResult;
        Advertisement.Show("rewardedVideo", options);
    }

    private void HandleRewardedResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            //The run's diamonds are taken first, so the reward adds to them
            PersistentData.instance.diaCount = PauseGame.instance.pJarCount + adReward;
            PersistentData.instance.SaveGameData(PersistentData.instance.difficulty);
            PauseGame.instance.UpdatePJarCount();
        }
    }

    private void HandleRevivalResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            ArcherController.instance.ContinueMenuNoAd();
        }
    }
}
