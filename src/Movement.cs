/*
 * While alive, drives the player's rigidbody from input axes, and re-arms the gun by destroying
 * the fired blade when it touches this object.
 */
using UnityEngine;

[System.Serializable]
public class Movement : MonoBehaviour
{

	public double moveSpeed = 20;
	public double rotateSpeed = 20;
	public bool isAlive = true;

	public virtual void start ()
	{
		isAlive = true;
	}

	public virtual void Update ()
	{
		if (isAlive == true) {

			double forwardMovement = Input.GetAxis ("Vertical");
			double sidewaysMovement = Input.GetAxis ("Horizontal");
			// Fire1 and Fire3 feed opposite yaw torques, so holding both cancels out.
			double setTurnLeft = Input.GetAxis ("Fire1") * rotateSpeed;
			double setTurnRight = Input.GetAxis ("Fire3") * rotateSpeed;

			// Forces use world axes, not the craft's facing.
			rigidbody.AddForce (new Vector3 (0, 0, (float)(forwardMovement * moveSpeed)));				
			rigidbody.AddForce (new Vector3 ((float)(sidewaysMovement * moveSpeed), 0, 0));
			rigidbody.AddTorque (new Vector3 (0, (float)setTurnLeft, 0)); 
			rigidbody.AddTorque (new Vector3 (0, (float)-setTurnRight, 0)); 
		}
	}

	public virtual void OnCollisionEnter (Collision theCollision)
	{
		// Matches by the clone name, the same name BladeFire uses to find the blade.
		if (theCollision.gameObject.name == "BladeWeapon(Clone)") {
			BladeFire gun = GameObject.Find ("PlayerGun").GetComponent<BladeFire> ();
			gun.armed = true;
			Destroy (GameObject.Find ("BladeWeapon(Clone)"));
		}
	}
}
