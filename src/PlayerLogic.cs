/*
 * Resets the score and hides the GameOver object at start, then each frame starts a coroutine
 * that, once isAlive is false, waits five seconds, destroys the player and loads the GameOver
 * scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerLogic : MonoBehaviour {

	public int score = 0;
	public bool isAlive = true;
	// Use this for initialization
	public virtual void Start () {
		GameObject.Find("GameOver").SetActive(false);
		score = 0;
		ScoreCounter.score=0;
		isAlive = true;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		StartCoroutine(isAliveCheck());	
	}

	public virtual IEnumerator isAliveCheck()
	{
			if(isAlive==false)
			{
				yield return new WaitForSeconds(5);
				Destroy(gameObject);
				score=0;

				Application.LoadLevel("GameOver");
				
				
			}
	}
	
}
