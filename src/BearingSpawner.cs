/*
 * Scatters a random number of copies of the bearing template over a square centred on the origin
 * when the scene starts.
 */
using UnityEngine;

public class BearingSpawner : MonoBehaviour {

	public GameObject bearing;
	public Vector3 squareTopRighttPos;
	public int spawnMin;
	public int spawnLimit;
	public int spawnedBearings;
	float minX, maxX, minY, maxY, randomPosX, randomPosY;
	GameObject recentInsta;
	Vector3 instaPos;
	

	// Use this for initialization
	void Start () {


		// The square runs from minus to plus the corner position on each axis, so a corner at (40,
		// 30) gives x in -40..40.
		minX = -squareTopRighttPos.x;
		maxX = squareTopRighttPos.x;
		minY = -squareTopRighttPos.y;
		maxY = squareTopRighttPos.y;
		
		// The integer Random.Range excludes its upper bound, so the count is spawnMin to
		// spawnLimit - 1.
		spawnedBearings = Random.Range(spawnMin, spawnLimit);

		for(int i = 0; i < spawnedBearings; i++)
		{
			randomPosX = Random.Range(minX, maxX);
			randomPosY = Random.Range(minY, maxY);

			instaPos = new Vector3(randomPosX, randomPosY, 5);
			recentInsta = Instantiate(bearing, instaPos, Quaternion.identity) as GameObject;
			// Each clone is activated here, so the template itself can stay inactive.
			recentInsta.SetActive(true);

		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
