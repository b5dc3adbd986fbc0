/*
 * Scales the immediate-mode GUI from a 1920x1080 design layout to the screen size, e.g. 960 wide
 * gives 0.5, then draws one box.
 */
using UnityEngine;

[System.Serializable]
public class ResolutionScaler : MonoBehaviour
{

	public float native_width = 1920;
	public float native_height = 1080;

	public virtual void OnGUI ()
	{
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (rx, ry, 1));
		GUI.Box (new Rect (810, 490, 300, 100), "Hello World!");
	}
}
