/*
 * Steers a spinning player toward a target it finds by searching in steadily growing circles. Each
 * frame Update looks for colliders around the grandparent's position, leaving out this object's
 * own branch of the hierarchy, and picks the one nearest to fullPlayer. It then writes a fifth of
 * the offset to that target into fullPlayer's SpinMovement as xVal and yVal. When nothing is found
 * it moves on to the next radius in expandRadius, so the search widens up to the last entry, and
 * steering pauses while bounced is true.
 */
using UnityEngine;
using System.Collections.Generic;

public class AI : MonoBehaviour {
	public GameObject fullPlayer;
	public List<GameObject> objInside = new List<GameObject>();

	public int difficulty;
	/// <summary>
	/// Search radii, tried in index order; Start applies the first one to the CircleCollider2D, and
	/// the index into this array only ever goes up.
	/// </summary>
	public float[] expandRadius;
	public float[] speed;
	public Collider2D[] colsInside;
	/// <summary>
	/// Kept across frames and never cleared here, so the last target stays set when a later search
	/// finds nothing.
	/// </summary>
	public GameObject nearestObj;
	bool startMoving;

	/// <summary>
	/// Index into expandRadius for the current search; it stops at the last entry.
	/// </summary>
	int chosenRadius;
	[HideInInspector]
	public Vector3 bouncedPos;
	[HideInInspector]
	public bool bounced;
	bool stop;

	// Use this for initialization
	void Start () {
		GetComponent<CircleCollider2D>().radius = expandRadius[0];
	}
	
	// Update is called once per frame
	void Update () {
		// Searches around the grandparent's position at the current radius, leaving out this
		// object, its parent and its siblings; the hierarchy must be at least two levels deep.
		colsInside = System.Array.FindAll(Physics2D.OverlapCircleAll(transform.parent.transform.parent.position, expandRadius[chosenRadius]), col => col.transform.parent != transform.parent && col.transform != transform.parent && col.transform != transform);

		if(colsInside.Length > 0)
		{

			// With several candidates, the first pass takes the first qualifying collider as a
			// seed and the second pass swaps in any collider that is closer.
			if(colsInside.Length > 1)
			{
				for(int i = 0; i < colsInside.Length; i++)
				{

					if(colsInside[i].transform.parent != transform.parent && colsInside[i].transform != transform.parent && colsInside[i].transform != transform)
					{
						// Sets the target as soon as the collider differs from a child of the
						// parent, then breaks; stop carries that break out to the for loop.
						foreach(Transform obj in transform.parent)
						{
							if(colsInside[i].transform != obj)
							{
								nearestObj = colsInside[i].gameObject;
								stop = true;
								break;
							}
						}

					}

					if(stop)
					{
						// Reset here so the flag starts false on the next search.
						stop = false;
						break;
					}

				}

				// Starts at 1 because the seed is index 0; with candidates 8, 3 and 5 away from
				// fullPlayer, the seed at 8 is replaced by the one at 3, and the one at 5 does not
				// replace it.
				for(int i = 1; i < colsInside.Length; i++)
				{
					
					// Compares world positions, so parented colliders count where they are.
					if(nearestObj != null && colsInside[i] != null && Vector3.Distance(fullPlayer.transform.position, colsInside[i].transform.position) < Vector3.Distance(fullPlayer.transform.position, nearestObj.transform.position) && colsInside[i].transform.parent != transform.parent && colsInside[i].transform != transform.parent && colsInside[i].transform != transform)
					{
						foreach(Transform obj in transform.parent)
						{
							if(colsInside[i].transform != obj)
							{
								nearestObj = colsInside[i].gameObject;
							}
						}
					}
				}
				
			}
			else
			{
				// Only one candidate is left here, and the same filter and child check pick it.
				for(int i = 0; i < colsInside.Length; i++)
				{
					
					if(colsInside[i].transform.parent != transform.parent && colsInside[i].transform != transform.parent && colsInside[i].transform != transform)
					{
						foreach(Transform obj in transform.parent)
						{
							if(colsInside[i].transform != obj)
							{
								nearestObj = colsInside[i].gameObject;
								stop = true;
								break;
							}
						}
						
					}
					
					if(stop)
					{
						stop = false;
						break;
					}
					
				}
			}

			startMoving = true;
		}
		else if(chosenRadius < expandRadius.Length-1)
		{
			// Widens the search one step per empty frame; with radii 5, 10 and 20, an empty area
			// reaches 20 after two frames and then stays there.
			chosenRadius++;
			GetComponent<CircleCollider2D>().radius = expandRadius[chosenRadius];
		}


		// Example: a target at (10, 5) and fullPlayer at (0, 0) give xVal 2 and yVal 1, and the
		// values shrink as the player closes in.
		if(nearestObj != null && !bounced)
		{
			fullPlayer.GetComponent<SpinMovement>().xVal = (nearestObj.transform.position.x - fullPlayer.transform.position.x)/5;
			fullPlayer.GetComponent<SpinMovement>().yVal = (nearestObj.transform.position.y - fullPlayer.transform.position.y)/5;
		}

		// Keeps this object inside the square from -90 to 90 on x and y, leaving z as it is.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -90, 90), Mathf.Clamp(transform.position.y, -90, 90), transform.position.z);

	}

	/// <summary>
	/// Picks the entry of objInside nearest to fullPlayer, seeded with the first entry, and widens
	/// the radius as Update does when the list is empty.
	/// </summary>
	void Updates()
	{
		if(objInside.Count > 0)
		{

			if(objInside.Count > 1)
			{
				nearestObj = objInside[0];

				for(int i = 1; i < objInside.Count; i++)
				{
					if(objInside[i] == null)
					{
						objInside.Remove(objInside[i]);
					}
					else if(objInside[i] != null && fullPlayer != null && Vector3.Distance(fullPlayer.transform.position, objInside[i].transform.position) < Vector3.Distance(fullPlayer.transform.position, nearestObj.transform.position))
					{
						nearestObj = objInside[i];
					}
				}

			}
			else
			{
				nearestObj = objInside[0];
			}

			startMoving = true;
		}	
		else if(chosenRadius < expandRadius.Length-1)
		{
			chosenRadius++;
			GetComponent<CircleCollider2D>().radius = expandRadius[chosenRadius];
		}

		if(nearestObj != null && !bounced)
		{
			fullPlayer.GetComponent<SpinMovement>().xVal = (nearestObj.transform.position.x - fullPlayer.transform.position.x)/5;
			fullPlayer.GetComponent<SpinMovement>().yVal = (nearestObj.transform.position.y - fullPlayer.transform.position.y)/5;
		}
	}

	/// <summary>
	/// Adds entering colliders to objInside unless they are siblings or the parent;
	/// OnTriggerExit2Ds removes them again.
	/// </summary>
	void OnTriggerEnter2Ds(Collider2D col)
	{
		if(col.transform.parent != transform.parent && col.transform != transform.parent)
		{
			objInside.Add(col.gameObject);

		}
	}

	void OnTriggerExit2Ds(Collider2D col)
	{
		objInside.Remove(col.gameObject);
	}
}
