/*
 * Copies one colour of the current palette onto the Text, Image or SpriteRenderer of this object,
 * with the slot chosen by the color field. The colour is read from SpritePaletteSetter's static
 * fields when ChangeColor runs, so a later palette change reaches this object only if ChangeColor
 * is called again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gives the Text, Image or SpriteRenderer on this object the palette colour named in the scene.
/// </summary>
public class SetColor : MonoBehaviour
{
    public SwapIndex color;

    public void ChangeColor()
    {
        // HighLight, and any value not tested below, keeps the highlight colour.
        Color newColor = SpritePaletteSetter.High;
        if (color == SwapIndex.HighGrey)
            newColor = SpritePaletteSetter.HighG;
        else if (color == SwapIndex.LowGrey)
            newColor = SpritePaletteSetter.LowG;
        else if (color == SwapIndex.LowLight)
            newColor = SpritePaletteSetter.Low;
        else if (color == SwapIndex.Red)
            newColor = SpritePaletteSetter.Red1;
        else if (color == SwapIndex.Blue)
            newColor = SpritePaletteSetter.Blue1;
        else if (color == SwapIndex.Green)
            newColor = SpritePaletteSetter.Green1;

        // Only the first component found is coloured, in the order Text, Image, SpriteRenderer.
        if (GetComponent<Text>() != null)
            GetComponent<Text>().color = newColor;
        else if (GetComponent<Image>() != null)
            GetComponent<Image>().color = newColor;
        else if (GetComponent<SpriteRenderer>() != null)
            GetComponent<SpriteRenderer>().color = newColor;
    }
}
