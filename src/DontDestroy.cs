using UnityEngine;

public class DontDestroy : MonoBehaviour 
{
    //DESCRIPTION: Used to keep persistent objects between scenes

    void Awake()
    {
        // Keeps this object across scene loads. Unity applies this only to root objects.
        DontDestroyOnLoad(gameObject);
    }
}
