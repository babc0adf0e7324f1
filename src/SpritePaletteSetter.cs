using UnityEngine;

/// <summary>
/// Holds the colours of the current palette for every sprite and text, and kept across scenes.
/// </summary>
public class SpritePaletteSetter : MonoBehaviour
{
    public static SpritePaletteSetter instance;

    //One row per palette, by paletteNum, in SwapIndex order; "Default" is the only one
    private static readonly Color32[][] palettes = new Color32[][]
    {
        new Color32[] { new Color32(255, 255, 255, 255), new Color32(170, 170, 170, 255), new Color32(85, 85, 85, 255), new Color32(0, 0, 0, 255),
            new Color32(200, 40, 40, 255), new Color32(40, 90, 200, 255), new Color32(40, 160, 60, 255) }
    };

    //Colours of the current palette, readable before any palette is set
    public static Color High = palettes[0][(int)SwapIndex.HighLight];
    public static Color HighG = palettes[0][(int)SwapIndex.HighGrey];
    public static Color LowG = palettes[0][(int)SwapIndex.LowGrey];
    public static Color Low = palettes[0][(int)SwapIndex.LowLight];
    public static Color Red1 = palettes[0][(int)SwapIndex.Red];
    public static Color Blue1 = palettes[0][(int)SwapIndex.Blue];
    public static Color Green1 = palettes[0][(int)SwapIndex.Green];

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    //Take the colours of the saved palette and give them again to every sprite swapper
    public void SetPalette()
    {
        Color32[] palette = palettes[PersistentData.paletteNum];

        High = palette[(int)SwapIndex.HighLight];
        HighG = palette[(int)SwapIndex.HighGrey];
        LowG = palette[(int)SwapIndex.LowGrey];
        Low = palette[(int)SwapIndex.LowLight];
        Red1 = palette[(int)SwapIndex.Red];
        Blue1 = palette[(int)SwapIndex.Blue];
        Green1 = palette[(int)SwapIndex.Green];

        foreach (SpriteSwapper swapper in FindObjectsOfType<SpriteSwapper>())
        {
            swapper.CallSwap();
        }
    }
}
