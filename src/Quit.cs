/*
 * Quits the application when Escape is pressed.
 */
using UnityEngine;

[System.Serializable]
public class Quit : MonoBehaviour
{

	public virtual void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}
}
