/*
 * Shows the stored jar count as "x" plus the number, e.g. "x12", refreshing it every frame; the
 * static ChangeCount works only after Awake has stored this object.
 */
using UnityEngine;
using UnityEngine.UI;
public class PJarCountMM : MonoBehaviour {

    static GameObject diaText;
    static Text pJarCount;
    void Awake()
    {
        diaText = this.gameObject;
        ChangeCount();
    }
    void Update()
    {
        ChangeCount();
    }
    public static void ChangeCount()
    {
        
        pJarCount = diaText.GetComponent <Text>();
        int countNum = PersistentData.instance.diaCount;
        pJarCount.text = "x" + countNum.ToString();
    }
}
