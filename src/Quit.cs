using UnityEngine;

[System.Serializable]
public class Quit : MonoBehaviour
{

	public virtual void Update ()
	{
		bool keyDown = true;
		// Escape quits; Application.Quit does nothing in the editor.
		if (Input.GetKeyDown (KeyCode.Escape) == keyDown) {
			Application.Quit ();
		}
	}
}
