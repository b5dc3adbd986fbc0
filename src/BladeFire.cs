/*
 * Fires one blade projectile per Jump press, then pulls that blade back toward the player while
 * Jump is held; the armed flag stops a second blade from spawning until something sets it true
 * again.
 */
using UnityEngine;

[System.Serializable]
public class BladeFire : MonoBehaviour
{

	public GameObject blade;
	public double fireSpeed = 100;
	public double retractSpeed = 100;
	public bool armed = true;
	public bool isAlive = true;

	public virtual void Update ()
	{

		if (armed && isAlive) {
			if (Input.GetButtonDown ("Jump") == true) {
				GameObject bullet = (GameObject)Instantiate (blade, transform.position, transform.rotation);
				Vector3 f = Vector3.Scale (transform.up, new Vector3 ((float)fireSpeed, (float)fireSpeed, (float)fireSpeed));
				bullet.rigidbody.AddForce (f, ForceMode.Impulse);
				// Once disarmed, later frames take the retract branch until armed is restored.
				armed = false;
			}
		} else if (armed == false && isAlive == true) {
			if (Input.GetButton ("Jump") == true) {
				Vector3 toPlayer;
				toPlayer = GameObject.FindWithTag ("Player").transform.position - GameObject.Find ("BladeWeapon(Clone)").transform.position;
				toPlayer.Normalize ();
				GameObject.Find ("BladeWeapon(Clone)").rigidbody.AddForce (Vector3.Scale (toPlayer, new Vector3 ((float)retractSpeed, (float)retractSpeed, (float)retractSpeed)));
			}
		}
	}
}
