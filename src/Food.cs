/*
 * Spawns a random food prefab at a random whole-number position on a fixed interval until the
 * player's CollideWith raises stop.
 */
using UnityEngine;

public class Food : MonoBehaviour {

	public GameObject[] foodObj;
	public CollideWith collideScript;
	public float spawnSpeed;
	public int MIN_X, MAX_X, MIN_Y, MAX_Y;
	public int countingCircles;
		
	// Use this for initialization
	void Start () {
		// Runs at once, then again every spawnSpeed seconds.
		InvokeRepeating("InstaFood", 0.0f, spawnSpeed);

	}
	void InstaFood()
	{
		// The integer Range excludes MAX_X and MAX_Y.
		int randomX = Random.Range(MIN_X, MAX_X);
		int randomY = Random.Range(MIN_Y, MAX_Y);
		
		Vector3 instaPos = new Vector3(randomX, randomY, 0);
		
		if(collideScript.stop == false)
		{
		
			Instantiate(foodObj[Random.Range(0, foodObj.Length)], instaPos, Quaternion.identity);
		
		}
		
		// Counts every tick, including ticks after stop where nothing spawns.
		countingCircles++;
		
	}

}
