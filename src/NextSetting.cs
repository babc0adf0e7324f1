/*
 * Cycles the settings screen forward or backward through three menus, Soc, Aud and Gam, in a loop.
 * Awake caches the menu animator and its two banner animators. NextSettings and PreviousSetting
 * each start a coroutine that plays a click sound, the menu transition clip and matching banner
 * clips, then advances currentMenu. The upper banner shows the menu a next step would open and the
 * lower banner the one a previous step would open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class NextSetting : MonoBehaviour
{
    //This script controls the settings menus for the game


    GameObject settings;
    Animator settingsMenu;
    Animator upperAnim;
    Animator lowerAnim;

    /// <summary>
    /// Must hold Soc, Aud or Gam; any other value makes both coroutines play only the sound.
    /// </summary>
    string currentMenu;



    void Awake()
    {
        
        settings = GameObject.Find("SettingsMenu");
        settingsMenu = settings.GetComponent<Animator>();
        upperAnim = settings.transform.FindChild("UpperBanner").GetComponent<Animator>();
        lowerAnim = settings.transform.FindChild("LowerBanner").GetComponent<Animator>();
        // From Soc, next is Aud and previous is Gam, which is why the banners start on these
        // clips.
        currentMenu = "Soc";

        upperAnim.Play("AudNorm");
        lowerAnim.Play("GamNorm");

       

    }



    public void NextSettings()
    {
       
            
        StopCoroutine("ShowPreviousSettings");
        StartCoroutine("ShowNextSettings");
        




    }


    public void PreviousSetting()
    {
        StopCoroutine("ShowNextSettings");
        StartCoroutine("ShowPreviousSettings");


    }

    /// <summary>
    /// Example: from Aud, the menu plays AudToGam, the upper banner moves to Soc and the lower
    /// banner back to Aud.
    /// </summary>
    IEnumerator ShowNextSettings()
    {
        AudioController.selection.Play();
        if (currentMenu == "Soc")
        {
            settingsMenu.Play("SocToAud");
            currentMenu = "Aud";
            upperAnim.Play("AudToGam");
            lowerAnim.Play("GamToSoc");
        }
        else if (currentMenu == "Aud")
        {

            settingsMenu.Play("AudToGam");
            currentMenu = "Gam";
            upperAnim.Play("GamToSoc");
            lowerAnim.Play("SocToAud");
        }
        else if (currentMenu == "Gam")
        {
            settingsMenu.Play("GamToSoc");
            currentMenu = "Soc";
            upperAnim.Play("SocToAud");
            lowerAnim.Play("AudToGam");
        }



        yield return 0;
    }



    IEnumerator ShowPreviousSettings()
    {
        AudioController.selection.Play();
        

         
        if (currentMenu == "Soc")
        {

            settingsMenu.Play("SocToGam");
            currentMenu = "Gam";
            upperAnim.Play("AudToSoc");
            lowerAnim.Play("GamToAud");
        }
        else if (currentMenu == "Gam")
        {
            settingsMenu.Play("GamToAud");
            currentMenu = "Aud";
            upperAnim.Play("SocToGam");
            lowerAnim.Play("AudToSoc");

        }
        else if (currentMenu == "Aud")
        {
            settingsMenu.Play("AudToSoc");
            currentMenu = "Soc";
            upperAnim.Play("GamToAud");
            lowerAnim.Play("SocToGam");

        }

        yield return 0;
    }



}
