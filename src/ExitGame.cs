using UnityEngine;



//Exit the program
public class ExitGame : MonoBehaviour {

	/// <summary>
	/// OnMouseDown needs a collider on this object. Application.Quit does nothing in the editor.
	/// </summary>
	void OnMouseDown()
    {
        Application.Quit();
    }
}
