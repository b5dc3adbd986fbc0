using UnityEngine;

[System.Serializable]
public class ResolutionScaler : MonoBehaviour
{

	public float native_width = 1920;
	public float native_height = 1080;

	public virtual void OnGUI ()
	{
		// Scales GUI from a 1920x1080 layout; at 960x540 both factors are 0.5.
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS (new Vector3 ((float)0, (float)0, (float)0), Quaternion.identity, new Vector3 (rx, ry, 1));
		// Box at 810,490 sized 300x100 is centred on the native 1920x1080 layout.
		GUI.Box (new Rect ((float)810, (float)490, (float)300, (float)100), "Hello World!");
	}
}
