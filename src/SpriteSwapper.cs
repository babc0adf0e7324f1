/*
 * Gives a sprite or UI image a palette lookup texture for a colour-swap shader. On each enable it
 * builds a 256-by-1 transparent texture and binds it to the material's _SwapTex. CallSwap then
 * writes seven palette colours from SpritePaletteSetter into the pixels at their SwapIndex
 * positions and uploads them.
 */
using UnityEngine;

public class SpriteSwapper : MonoBehaviour {


    Texture2D mColorSwapTex;
    Color[] mSpriteColors;

    SpriteRenderer mSpriteRenderer;
    private UnityEngine.UI.Image mImage;
    // Use this for initialization
    void OnEnable () {

         mSpriteRenderer = GetComponent<SpriteRenderer>();
         mImage = GetComponent<UnityEngine.UI.Image>();

         InitColorSwapTex();

    }
	

    public void InitColorSwapTex()
    {
               
        // The texture of an earlier enable is replaced, so it is freed first.
        Destroy(mColorSwapTex);
        Texture2D texture = new Texture2D(256, 1, TextureFormat.RGBA32, false);
        // Point filtering keeps each palette pixel from blending with its neighbours when sampled.
        texture.filterMode = FilterMode.Point;
        for (int i = 0; i < texture.width; i++)
        {
            texture.SetPixel(i, 0, new Color(0,0,0,0 ));
        }
        texture.Apply();
        if (mSpriteRenderer != null)
        {
            mSpriteRenderer.material.SetTexture("_SwapTex", texture);
        }
        else if(mImage != null)
        {
            mImage.material.SetTexture("_SwapTex", texture);
        }
        mSpriteColors = new Color[texture.width];
        mColorSwapTex = texture;
        CallSwap();
    }

    /// <summary>
    /// The index must fall within 0 to 255, and the pixel change reaches the GPU only when Apply
    /// runs, as in CallSwap.
    /// </summary>
    public void SwapColor(SwapIndex index, Color color)
    {
        mSpriteColors[(int)index] = color;
        mColorSwapTex.SetPixel((int)index, 0, color);
    }

    public void CallSwap()
    {
        
        SwapColor(SwapIndex.HighLight, SpritePaletteSetter.High);
        SwapColor(SwapIndex.HighGrey, SpritePaletteSetter.HighG);
        SwapColor(SwapIndex.LowGrey, SpritePaletteSetter.LowG);
        SwapColor(SwapIndex.LowLight, SpritePaletteSetter.Low);
        SwapColor(SwapIndex.Red, SpritePaletteSetter.Red1);
        SwapColor(SwapIndex.Blue, SpritePaletteSetter.Blue1);
        SwapColor(SwapIndex.Green, SpritePaletteSetter.Green1);
        mColorSwapTex.Apply();
    }
}
