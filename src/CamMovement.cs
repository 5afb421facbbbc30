using UnityEngine;

public class CamMovement : MonoBehaviour {

	public GameObject player;
	public float speed;
	public float MIN_X, MAX_X, MIN_Y, MAX_Y;
	Vector3 newPos;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		newPos = player.transform.position;
		newPos.z = transform.position.z;

		transform.position = newPos;

		// Follows the player each frame but stays inside the MIN/MAX box on x and y; z is kept so
		// the camera keeps its depth.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, MIN_X, MAX_X), Mathf.Clamp(transform.position.y, MIN_Y, MAX_Y), transform.position.z);

	}
}
