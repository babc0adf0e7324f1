using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One per boss button. It locks or unlocks the button, shows its rank and moves it when selected.
/// </summary>
public class BossUnlock : MonoBehaviour
{
    //DESCRIPTION: This script is responsible for the boss menu display, unlocking, and assigning boss ranks

    private LoadLevel uiManager;

    //Boss number and rank
    public int bossNumber;
    public int bossRank;

    //Where the boss button will lie normally and when selected
    public Vector2 assignedPosition;
    public Vector2 newPosition;

    private Image lockImage;
    private Text instructions;
    private Text rank;

    // Use this for initialization
    void Start()
    {
        uiManager = GameObject.Find("UIManager").GetComponent<LoadLevel>();
        instructions = GameObject.Find("BossInstructions").GetComponent<Text>();
        // The button needs children named "Text" and "Lock", and scene objects named "UIManager"
        // and "BossInstructions" must exist.
        rank = gameObject.transform.FindChild("Text").GetComponent<Text>();

        CheckLock();
        SetRank();
    }

    //Lock unlocked bosses
    public void CheckLock ()
    {
        lockImage = gameObject.transform.FindChild("Lock").GetComponent<Image>();
        int bossLevelReached = PersistentData.instance.bossLvlReached;

        // Boss N is unlocked once bossLvlReached is at least N.
        if (bossNumber <= bossLevelReached)
        {
            lockImage.enabled = false;
        }

        else
        {
            lockImage.enabled = true;
        }
    }

    //Give boss rank based on lvl reached
    public void SetRank()
    {
        int reached = PersistentData.instance.bossLvlReached;

        // Rank rises every 5 levels past the boss's own number, up to 4. For example, boss 2 with
        // 13 reached gives 13 ≥ 12, so Rank 3.
        if (bossNumber + 15 <= reached)
        {
            bossRank = 4;
        }

        else if (bossNumber + 10 <= reached)
        {
            bossRank = 3;
        }

        else if (bossNumber + 5 <= reached)
        {
            bossRank = 2;
        }

        else
        {
            // Bosses that are still locked also show Rank 1.
            bossRank = 1;
        }

        rank.text = string.Format("Rank {0}", bossRank);
    }

    //Send current boss number and rank data to LoadLevel script (bosses saved in rank slots)
    public void SendRank()
    {
        instructions.enabled = false;
        uiManager.BossLevel(bossNumber);
        uiManager.ShowBossRankMenu(bossRank);

        // The button stays at newPosition until AssignedPosition is called.
        gameObject.GetComponent<RectTransform>().anchoredPosition = newPosition;
    }

    //Reassign boss to original button
    public void AssignedPosition()
    {
        gameObject.GetComponent<RectTransform>().anchoredPosition = assignedPosition;
    }
}
