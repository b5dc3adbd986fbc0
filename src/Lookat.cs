using UnityEngine;

[System.Serializable]
public class Lookat : MonoBehaviour
{

	public virtual void Update ()
	{
		transform.LookAt (GameObject.Find ("CamTarget").transform);
		int vz = 0;
		Quaternion rs;
		rs = transform.rotation;
		// Sets only the quaternion's z component to zero; the other components are left
		// unnormalised.
		float setter = rs.z = vz;
		transform.rotation = rs;
	}
}
