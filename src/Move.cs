/*
 * Moves the object toward the mouse cursor in world space, more slowly as it grows.
 */
using UnityEngine;

public class Move : MonoBehaviour {
	public float speed;
	Vector3 mouseWorldPos;
	public Transform realTarget;
	public float MIN_X, MAX_X, MIN_Y, MAX_Y;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		mouseWorldPos = Input.mousePosition;
		mouseWorldPos.z = transform.position.z;
		mouseWorldPos = Camera.main.ScreenToWorldPoint(mouseWorldPos);

		// The step is speed * deltaTime / x scale, so speed 10 at scale 2 moves 5 units per
		// second; MoveTowards returns a Vector2, so z becomes 0 on assignment.
		transform.position = Vector2.MoveTowards(transform.position, mouseWorldPos, (speed * Time.deltaTime) / transform.localScale.x);

	}


}
