using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu's buttons: the boss level a run starts at, the chosen boss's rank and the way into a game.
/// </summary>
public class LoadLevel : MonoBehaviour
{
    //Shows the rank of the boss chosen in the boss menu
    public Text bossRankText;

    //Make the chosen boss level the one the next run starts at
    public void BossLevel(int level)
    {
        AudioController.selection.Play();
        PersistentData.instance.bossLvlSelect = level;
        PersistentData.instance.SaveGameData(PersistentData.instance.difficulty);
    }

    public void ShowBossRankMenu(int rank)
    {
        bossRankText.text = string.Format("Rank {0}", rank);
        bossRankText.enabled = true;
    }

    //Play button: start a game from the selected boss level
    public void PlayGame()
    {
        AudioController.selection.Play();
        LoadingScreenManager.LoadScene(2);
    }
}
