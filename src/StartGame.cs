/*
 * Clicking this object's collider loads the scene named Main.
 */
using UnityEngine;

[System.Serializable]
public class StartGame : MonoBehaviour
{

	public virtual void OnMouseDown ()
	{
		Application.LoadLevel ("Main");
	}
}
