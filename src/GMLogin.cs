/*
 * Marks its game object so it is kept when a new scene loads, in Awake.
 */
using UnityEngine;

public class GMLogin : MonoBehaviour
{
    // Use this for initialization

   void Awake ()
    {
            DontDestroyOnLoad(gameObject.transform);
        
    }

void Start()
	{
		
	}

    void OnPlayerConnected()
    {

    }

    void OnPlayerDisconnected()
    {
        
    }

}
