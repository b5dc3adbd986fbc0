/*
 * Each frame turns toward the object named CamTarget, then zeroes the rotation quaternion's z
 * component.
 */
using UnityEngine;

[System.Serializable]
public class Lookat : MonoBehaviour
{

	public virtual void Update ()
	{
		transform.LookAt (GameObject.Find ("CamTarget").transform);
		Quaternion rs;
		rs = transform.rotation;
		rs.z = 0;
		transform.rotation = rs;
	}
}
