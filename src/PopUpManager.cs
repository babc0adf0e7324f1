using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows messages and yes/no questions over any scene, and kept across scenes.
/// </summary>
public class PopUpManager : MonoBehaviour
{
    public static PopUpManager instance;

    //Deaths this session, counted by the archer
    public int deathCount;

    public Text title;
    public Text message;
    public Image okButton;
    public Image yesButton;
    public Image noButton;

    private Action<bool> answer;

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
        Close();
    }

    //A message the player closes
    public void NewPopUp(string newTitle, string newMessage)
    {
        Show(newTitle, newMessage, null);
        okButton.enabled = true;
    }

    //A yes/no question; the answer goes to the callback
    public void NewInterPopUp(string newTitle, string newMessage, Action<bool> callback)
    {
        Show(newTitle, newMessage, callback);
        yesButton.enabled = true;
        noButton.enabled = true;
    }

    private void Show(string newTitle, string newMessage, Action<bool> callback)
    {
        Close();
        title.text = newTitle;
        message.text = newMessage;
        title.enabled = true;
        message.enabled = true;
        answer = callback;
    }

    //Yes and No buttons
    public void Answer(bool yes)
    {
        Action<bool> callback = answer;
        Close();
        if (callback != null)
        {
            callback(yes);
        }
    }

    //OK button
    public void Close()
    {
        answer = null;
        title.enabled = false;
        message.enabled = false;
        okButton.enabled = false;
        yesButton.enabled = false;
        noButton.enabled = false;
    }
}
