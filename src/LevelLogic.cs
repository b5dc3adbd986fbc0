/*
 * Spawns the player once, then runs enemy waves: whenever the static score reaches the current
 * threshold, a coroutine spawns a wave, and each following wave grows in count, points and speed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LevelLogic : MonoBehaviour
{

	public int level = 1;
	public int enemyNumber = 5;
	public int enemySpeed = 50;
	public int enemyPoints = 1;
	public Transform enemySpawn;
	public Transform playerSpawn;
	public GameObject playerToSpawn;
	public GameObject enemyToSpawn;
	public GameObject playerClone;
	[System.NonSerialized]
	public static int score;
	private int tempEnemyCount;

	public virtual void Start ()
	{
		CreatePlayer ();
		level = 1;
		enemyNumber = 5;
		enemySpeed = 50;
		enemyPoints = 1;
		score = 0;
		tempEnemyCount = 0;
	}

	public virtual void Update ()
	{
		// The threshold starts at zero, so the first frame launches a wave; after that it is that
		// wave's count times its points, e.g. 5*1=5.
		if (score >= tempEnemyCount) {
			StartCoroutine (SpawnEnemies (enemyNumber, enemySpeed, enemyPoints));
			tempEnemyCount = enemyNumber * enemyPoints;
			enemyNumber = enemyNumber + 2;
			enemyPoints = enemyPoints + 1;
			enemySpeed = enemySpeed + 5;
		}
	}

	public virtual void CreatePlayer ()
	{
		playerClone = (GameObject)Instantiate (playerToSpawn, playerSpawn.position, playerSpawn.rotation);
	}

	public virtual IEnumerator SpawnEnemies (int No, int Sp, int Pts)
	{
		int i = 0;
		while (i < No) {
			// There is a five-second delay before each spawn, so a wave of five spans 25 seconds.
			yield return new WaitForSeconds (5);
			GameObject enemyClone = (GameObject)Instantiate (enemyToSpawn, enemySpawn.position, enemySpawn.rotation);
			EnemiesLogic.enemySpeed = Sp;
			EnemiesLogic.enemyPoints = Pts;
			i++;

		}
	}
}
