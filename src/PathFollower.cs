/*
 * Moves the object around a loop of waypoints picked at random from allPaths. It advances to the
 * next waypoint once within reachDist and wraps to the first after the last.
 */
using UnityEngine;

public class PathFollower : MonoBehaviour {

	public Transform[] path;
	public Transform[] allPaths;
	public float speed;
	public float reachDist;
	public int currentPoint;
	public Vector3 targetAngle = new Vector3(0.0f, 0.0f, 0.0f);
	Vector3 currentAngle;

	// Use this for initialization
	void Start () {

		// Fills slots 0 to 3 with random waypoints, repeats allowed; path needs at least four
		// slots, and later slots keep whatever the inspector set.
		for(int i = 0; i <= 3; i++)
		{
			path[i] = allPaths[Random.Range(0, allPaths.Length)];
		}

		currentAngle = transform.eulerAngles;

	}
	
	// Update is called once per frame
	void Update () {
	
		// Distance is measured before the move, so the switch to the next point can lag by one
		// frame.
		float distance = Vector3.Distance(path[currentPoint].position, transform.position);
		transform.position = Vector3.MoveTowards(transform.position, path[currentPoint].position, Time.deltaTime * speed);

		if(distance <= reachDist)
		{
			currentPoint++;
		}
		// Wraps to 0 after the last point so the route repeats.
		if(currentPoint >= path.Length)
		{
			currentPoint = 0;
		}
	}

	void OnDrawGizmos()
	{
	
		if(path.Length > 0)
		{
			for(int i = 0; i < path.Length; i++)
			{
				if(path[i] != null)
				{
					// Each sphere shows the reach radius in the editor, and empty slots are
					// skipped.
					Gizmos.DrawSphere(path[i].position, reachDist);
				}
			}
		}
	}
	
}
