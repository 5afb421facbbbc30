/*
 * Handles the player's trigger contacts. Food tagged Circle makes the player faster and bigger and
 * is destroyed; another object tagged Players is destroyed unless it is larger, in which case stop
 * is raised and the camera stops following.
 */
using UnityEngine;

public class CollideWith : MonoBehaviour {
	public Move moveScript;
	public GameObject mainCamera;
	public float speedIncrease;
	public float sizeIncrease;
	public bool stop;

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter2D(Collider2D col)
	{

		if(col.tag == "Circle")
		{
			// The caps are checked before adding, so speed or size can end one step past 20 or 10.
			if(moveScript.speed < 20)
			{
				moveScript.speed += speedIncrease;
			}

			if(transform.localScale.x < 10)
			{
				transform.localScale += new Vector3(sizeIncrease, sizeIncrease, sizeIncrease);
			}

			Destroy(col.gameObject);
		}

		if(col.tag == "Players")
		{

			// Equal sizes count as a win for this object.
			if(col.transform.localScale.x > transform.localScale.x)
			{
				stop = true;

				Destroy(mainCamera.GetComponent<CamMovement>());

			}
			else
			{
				Destroy(col.gameObject);
			}
		}

	}
}
