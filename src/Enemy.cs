/*
 * Makes an enemy grow when it touches food tagged Circle and lets it destroy smaller objects
 * tagged Players.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	public float speedIncrease;
	public float sizeIncrease;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag == "Circle")
		{
			if(transform.localScale.x < 10)
			{
				transform.localScale += new Vector3(sizeIncrease, sizeIncrease, sizeIncrease);
			}

			
			Destroy(col.gameObject);
		}
		
		if(col.tag == "Players")
		{
			
			if(col.transform.localScale.x > transform.localScale.x)
			{
			}
			else
			{
				// A margin of more than 0.1 in x scale is needed: at enemy scale 1.0, a player of
				// 0.85 is destroyed and one of 0.95 is not.
				if(col.transform.localScale.x + 0.1f < transform.localScale.x)
				{
					Destroy(col.gameObject);

				}
			}
		}
	}

}
