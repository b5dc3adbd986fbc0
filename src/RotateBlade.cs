using UnityEngine;

[System.Serializable]
public class RotateBlade : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// 25 degrees per frame: at 60 fps that is 1500 degrees a second.
		transform.Rotate(Vector3.up*25);
	}
}
