/*
 * Spawns six to eight enemy characters at random spawn points, each with a random uniform size,
 * when the scene starts.
 */
using UnityEngine;

public class CharacterSpawn : MonoBehaviour {
	public GameObject[] characterEnemies;
	public Transform[] spawnPos;
	GameObject lastSpawn;
	
	// Use this for initialization
	void Start () {

		int randomSpawnAmount = Random.Range(5, 8);
	
		// Range(5, 8) yields 5 to 7 and the loop runs up to and including that value, so 6 to 8
		// enemies spawn; characterEnemies and spawnPos each need at least 8 entries.
		for(int i = 0; i <= randomSpawnAmount; i++)
		{
			lastSpawn = Instantiate(characterEnemies[i], spawnPos[Random.Range(0, 8)].position, Quaternion.identity) as GameObject;
			float randomScale = Random.Range(0.3f, 1f);
			lastSpawn.transform.localScale = new Vector3(randomScale, randomScale, randomScale);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
