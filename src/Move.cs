using UnityEngine;

public class Move : MonoBehaviour {
	public float speed;
	Vector3 pos2;
	public Transform realTarget;
	public float MIN_X, MAX_X, MIN_Y, MAX_Y;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		pos2 = Input.mousePosition;
		pos2.z = transform.position.z;
		pos2 = Camera.main.ScreenToWorldPoint(pos2);
		
		Vector3 pos_v3 = Camera.main.ScreenToViewportPoint(Input.mousePosition);
		pos_v3.z = transform.position.z;

		// Step size is divided by scale, so a piece at scale 2 moves at half speed; scale must
		// never be zero.
		transform.position = Vector2.MoveTowards(transform.position, pos2, (speed * Time.deltaTime) / transform.localScale.x);

	}


}
