/*
 * Moves a spinning top each frame, steered by the cross-platform input axes for the player or by
 * xVal/yVal for a bot, and layers timed effects on top through boolean flags that Update checks in
 * turn: dash, extra spin, force ramp, pushback and speed recovery. Collision and trigger handlers
 * set xForce/yForce and raise the pushback flag. Once the pushback has carried the object more
 * than 7 units from the hit point, it hands over to the speed recovery. Dash and ActivateExtraSpin
 * only set state that Update then acts on.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Movement : MonoBehaviour {

	public Camera cam;

	public GameObject spinner;
	public GameObject[] spriteHolder;

	[HideInInspector]
	Vector3 dashedPos;
	[HideInInspector]
	Vector3 bouncedPos;

	[HideInInspector]
	public bool activateExtraSpin, startAddingForce, reducePosition, increaseSpeed, dash, waitForInputs, checkExtraSpin;
	[HideInInspector]
	float extraSpinValue;

	public bool isPlayer;
	[HideInInspector]
	public float xForce, yForce, speedHolder, dashX, dashY;
	float bouncinessHolder;
	public float speed, distance, extraSpinCounter, rotationSpeed, bounciness, bounciness2, camIncrease;
	public float xVal, yVal;

	public Sprite[] normal;
	public Sprite[] spinning;
	public GameObject sparksEffect;



	int currentSpinner;


	[HideInInspector]
	public Bots botsScript;

	// Use this for initialization
	void Start () {
		// The burst starts from the normal spin rate, and speedHolder keeps the base speed that
		// dash and pushback divide and that the recovery climbs back to.
		extraSpinValue = rotationSpeed;
		speedHolder = speed;
		if(isPlayer){
			// The saved index picks the spriteHolder, normal and spinning entries, so it must lie
			// within those arrays; for bots it stays 0.
			currentSpinner = PlayerPrefs.GetInt ("Spinner");
			spriteHolder [currentSpinner].SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {

		float yMove = CrossPlatformInputManager.GetAxis("Vertical");
		float xMove = CrossPlatformInputManager.GetAxis("Horizontal");
		if(isPlayer){
			transform.position += new Vector3 (xMove, yMove, 0) * speed;
		}
		if(!isPlayer){
			transform.position += new Vector3 (xVal, yVal, 0) * speed;
		}

		spinner.transform.Rotate (0f, 0f, rotationSpeed);

		if (dash) {
			// When Dash was pressed with the stick idle, the first nonzero reading sets the
			// direction at three times the stick value.
			if (waitForInputs) {
				if (CrossPlatformInputManager.GetAxis ("Horizontal") != 0 || CrossPlatformInputManager.GetAxis ("Vertical") != 0) {
					dashX = CrossPlatformInputManager.GetAxis ("Horizontal") * 3;
					dashY = CrossPlatformInputManager.GetAxis ("Vertical") * 3;
					waitForInputs = false;
				}
			}
			else{
				// Each frame adds 0.7 of the dash vector, e.g. full right gives 0.7 units from
				// Dash or 2.1 after waiting; ordinary movement runs at a fifth of base speed until
				// the object is over 7 units from dashedPos.
				transform.position += new Vector3 (dashX * 0.7f, dashY * 0.7f, 0);
				if(Vector2.Distance(dashedPos, transform.position) > 7){
					dash = false;
					speed = speedHolder;
				}
				else
				{
					speed = speedHolder / 5;
				}
			}
		}

		if (activateExtraSpin == true) {
			// With rotationSpeed 10 the value starts at 10 and grows by 1 per frame, so it passes
			// 20 after 11 frames and the spinning sprite then shows for just over 5 seconds.
			extraSpinValue += rotationSpeed/10;
			spinner.transform.Rotate (0f, 0f, extraSpinValue);
			if (extraSpinValue > 20) {
				spriteHolder [currentSpinner].GetComponent<SpriteRenderer>().sprite = spinning [currentSpinner];
				activateExtraSpin = false;
				checkExtraSpin = true;
			}
		}

		if (checkExtraSpin == true) {
			extraSpinCounter += Time.deltaTime;
			if (extraSpinCounter > 5) {
				extraSpinCounter = 0;
				checkExtraSpin = false;
				spriteHolder [currentSpinner].GetComponent<SpriteRenderer>().sprite = normal [currentSpinner];
			}
		}

		if (startAddingForce == true) {
			if (bouncinessHolder > 0) {
				// The force shrinks linearly, e.g. a holder of 5 gives multipliers 0.5, 0.4, 0.3,
				// 0.2, 0.1 before the flag clears.
				GetComponent<Rigidbody2D> ().AddForce (new Vector2 (xForce, yForce) * (bouncinessHolder/10));
				bouncinessHolder -= 1;
			} else {
				startAddingForce = false;
			}
		}

		if (increaseSpeed == true) {
			if (speed < speedHolder) {
				// Climbs by a 25th of base per frame, so from the fifth set during pushback it
				// takes 20 frames to reach base, then clamps.
				speed += speedHolder/25;
			} else if (speed >= speedHolder) {
				speed = speedHolder;
				increaseSpeed = false;
			}
		}

		if (reducePosition == true) {
			if(isPlayer){
				// The player is pushed 0.55 of the force per frame and a bot 0.2; distance is
				// measured from bouncedPos, the position of the object that was hit.
				transform.position += new Vector3 (xForce * 0.55f, yForce * 0.55f, 0);
			}
			if(!isPlayer){
				transform.position += new Vector3 (xForce * 0.2f, yForce * 0.2f, 0);
			}
			if(Vector2.Distance(bouncedPos, transform.position) > 7){
				reducePosition = false;
				increaseSpeed = true;
				if(!isPlayer){
					botsScript.bounced = false;
				}
			}
			else
			{
				speed = speedHolder / 5;
			}
		}
	}
	

	void OnCollisionEnter2D (Collision2D other){
		// Only solid bodies other than arena sides and the centre start a pushback. The direction
		// is the reverse of the stick, or of the bot's own direction.
		if (other.gameObject.tag != "Sides" && other.gameObject.tag != "CircleCenter") {
			xForce = isPlayer ? -CrossPlatformInputManager.GetAxis ("Horizontal") : -xVal;
			yForce = isPlayer ? -CrossPlatformInputManager.GetAxis ("Vertical") : -yVal;
			dash = false;
			reducePosition = true;
			bouncedPos = other.gameObject.transform.position;
		}

	}



	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag == "Sides"){
			GameObject sparksObj;
			sparksObj = Instantiate(sparksEffect, other.transform.position, Quaternion.identity) as GameObject ;
			sparksObj.SetActive (true);
			// The Sides collider's grandparent holds the Customization that loses health, and this
			// object's own Customization gives the amount.
			other.gameObject.transform.parent.transform.parent.GetComponent<Customization>().ReduceHealth(gameObject.GetComponent<Customization>().damage);
		}

		else if(other.tag == "Bearing"){
			float sizing = gameObject.GetComponent<Customization> ().sizeIncrease;
			// A bearing grows the spinner, and for the player also widens the camera.
			spinner.transform.localScale += new Vector3(sizing,sizing);
			if (isPlayer == true) {
				cam.orthographicSize += camIncrease;
			}
			Destroy (other.gameObject);
		}

		else if (other.gameObject.tag == "Center") {
			bouncedPos = other.gameObject.transform.position;
			if(isPlayer){
				xForce = -CrossPlatformInputManager.GetAxis ("Horizontal");
				yForce = -CrossPlatformInputManager.GetAxis ("Vertical");
			}
			if(!isPlayer){
				xForce = -xVal;
				yForce = -yVal;
			}


			// The zero flags are taken before scaling because the division below can yield NaN.
			bool xZero = false;
			bool yZero = false;
			if (xForce == 0) {
				xZero = true;
			}

			if (yForce == 0) {
				yZero = true;
			}


			float xPow = Mathf.Abs (xForce) * 12;

			float yPow = Mathf.Abs (yForce) * 12;

			bool xLarger = false;

			// Both values are the sizes of the two forces times 12, so the extra "- 1" on each
			// side cancels out. This branch picks the axis with the larger size.
			if (xPow - 1 > yPow - 1) {
				xLarger = true;
			} else if (yPow > xPow) {
				xLarger = false;
			} else if (xPow == yPow) {
				xLarger = false;
			}

			// Scales the direction so the chosen axis becomes 1 or -1, e.g. (-0.5, 0.25) gives
			// (-1, 0.5). With both axes zero the division gives NaN, which the zero flags below
			// overwrite.
			if (xLarger == true) {
				yForce = yForce / Mathf.Abs (xForce) ;
				xForce = Mathf.Sign (xForce);
			} else if (xLarger == false)
			{
				xForce = xForce / Mathf.Abs (yForce) ;
				yForce = Mathf.Sign (yForce);
			}

			if (xZero == true) {
				xForce = 0;
			}

			if (yZero == true) {
				yForce = 0;
			}

			// A pushback starts only when some direction remains.
			if (xForce != 0 || yForce != 0) {
				dash = false;
				reducePosition = true;
			}
		}
	}

	public void Dash(){
		
		if (CrossPlatformInputManager.GetAxis ("Horizontal") != 0 || CrossPlatformInputManager.GetAxis ("Vertical") != 0) {
			dashX = CrossPlatformInputManager.GetAxis ("Horizontal");
			dashY = CrossPlatformInputManager.GetAxis ("Vertical");
		}
		else
		{
			waitForInputs = true;
		}
		// This is the start point for the 7-unit dash limit.
		dashedPos = transform.position;
		dash = true;
	}

	public void ActivateExtraSpin(){
		activateExtraSpin = true;
	}
}
