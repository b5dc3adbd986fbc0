/*
 * Pushes the enemy's rigidbody toward the object tagged "Player" each frame and handles its
 * collisions. A hit from an object named "BladeWeapon(Clone)" adds enemyPoints to
 * ScoreCounter.score, copies it into LevelLogic.score and destroys the enemy four seconds later.
 * Touching the player instead clears isAlive on its PlayerLogic and Movement and on the
 * PlayerGun's BladeFire.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemiesLogic : MonoBehaviour {

	public Transform playerLocation;
	
	private  bool isAlive = true;
	[System.NonSerialized]
	static public int enemyPoints = 1;
	[System.NonSerialized]
	static public int enemySpeed = 50;
	// Use this for initialization
	public virtual void Start () {
		isAlive = true;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		double distance;
		Vector3 dirToPLayer;
		Vector3 velocity;
		if(isAlive==true)
		{
			
		     transform.LookAt(GameObject.FindWithTag("Player").transform);
		     
		       
		    distance = Vector3.Magnitude(GameObject.FindWithTag("Player").transform.position-transform.position);
		    dirToPLayer = GameObject.FindWithTag("Player").transform.position-transform.position ;
		    // Beyond 8 units the force is enemySpeed/2 by integer division (50 gives 25), closer
		    // in it is the full 50, and at exactly 8 neither branch runs.
		    if(distance>8) 
			{
			    		dirToPLayer.Normalize();
			    		velocity=Vector3.Scale(dirToPLayer, new Vector3(enemySpeed/2, enemySpeed/2, enemySpeed/2));
			    		rigidbody.AddForce(velocity);
		    }
		    else if(distance<8)
		    {
			    		dirToPLayer.Normalize();
			    		velocity=Vector3.Scale(dirToPLayer, new Vector3(enemySpeed, enemySpeed, enemySpeed));
			    		rigidbody.AddForce(velocity);
		    }	
		}
	}
	public virtual IEnumerator OnCollisionEnter(Collision theCollision) {

		
		if(theCollision.gameObject.name == "BladeWeapon(Clone)" && isAlive==true)
		{
			ScoreCounter.score = ScoreCounter.score + enemyPoints;
			LevelLogic.score = ScoreCounter.score;
			// Cleared before waiting, so contacts during the four seconds neither score nor kill
			// the player.
			isAlive=false;
			yield return new WaitForSeconds(4);
			Destroy(gameObject );
					
		}
		if(theCollision.gameObject.tag == "Player" && isAlive==true)
		{
			GameObject.FindWithTag("Player").GetComponent<PlayerLogic>().isAlive = false;
			GameObject.FindWithTag("Player").GetComponent<Movement>().isAlive = false;
			GameObject.Find("PlayerGun").GetComponent<BladeFire>().isAlive = false;
    	}
	}
	
}
