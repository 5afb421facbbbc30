/*
 * Moves a spinning top each frame, from joystick axes for the player or from xVal and yVal for a
 * bot, clamps it to a square of ±90 units, and rotates its spinner. Public flags drive timed
 * states inside Update: extra spin, dash, push-back after touching a Sides object, speed recovery
 * and a speed boost; Dash, ActivateExtraSpin and SpeedUp only set these flags, and Update carries
 * them out over later frames. Trigger contacts add score and RPM on Stats for bearings, and for
 * Sides start the push-back and compare RPM with the Stats on the side's grandparent to lower
 * health.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class SpinMovement : MonoBehaviour
{
    //UI Element Refrences
    public GameObject backgroundObj;
    public Material[] backgrounds;

    public Text currentScoreText;
    public Text spinnersTakenText;
    [HideInInspector] public int spinnersTaken;

    public Camera cam;

    public GameObject spinner;

    [HideInInspector] public int currentSpinner;
    public GameObject[] spriteHolder;
    [HideInInspector] public int currentScore;

    //Bool to know if its player or bot
    public bool isPlayer;

    //Slpash Move Speed
    public float speed;
    public float speedBoostValue;

    //Speining speed
    public float rotationSpeed;
    /// <summary>
    /// Extra degrees added per frame during the extra-spin state; it is set from rotationSpeed only
    /// in Start, so a later activation continues from the value it last reached.
    /// </summary>
    private float extraSpinValue;
    public bool activateExtraSpin;

    //How much it will bounce back
    public float bounciness;
    public float bounciness2;

    //How much the camera has to increase depending on the number of angles
    public float camIncrease;

    //X and Y values for bots
    public float xVal;
    public float yVal;

    //How much the speed will increase
    public float speedIncrease;


    //CLASSES REFRENCES:
    public bool startAddingForce;
    public bool reducePosition;
    public bool increaseSpeed;
    public bool dash;
    public bool waitForInputs;
    public bool checkExtraSpin;
    public bool speedUpBool;

    public Bots botsScript;
    //-----------------------------------------------

    //To transform controller input to force value (-1 to 1)
    public float xForce;
    public float yForce;

    //Normal speed value
    public float speedHolder;

    public Sprite[] normal, spinning;
    public GameObject sparksEffect;

    Vector3 dashedPos;
    Vector3 bouncedPos;

    float bouncinessHolder;
    public float dashX, dashY;
    public float distance;
    public float extraSpinCounter;
    public float speedBoostTimer;

    private void Start()
    {       
        // speedHolder keeps the Inspector speed, which the dash, push-back and boost states
        // restore when they end.
        extraSpinValue = rotationSpeed;
        speedHolder = speed;

        if (isPlayer == true)
        {
            // Player only: the saved Spinner index picks the sprite holder to show and Background
            // picks the material, so both must be valid indexes into their arrays.
            currentSpinner = PlayerPrefs.GetInt("Spinner");          
            spriteHolder[currentSpinner].SetActive(true);
            backgroundObj.GetComponent<Renderer>().material = backgrounds[PlayerPrefs.GetInt("Background")];
        }
     
       
    }

    void Update()
    {
        //Basic Move Code
        float v = CrossPlatformInputManager.GetAxis("Vertical");
        float h = CrossPlatformInputManager.GetAxis("Horizontal");

        //If Player
        if (isPlayer == true)
        {
           // Movement is per frame and not scaled by deltaTime, so speed is in units per frame; a
           // full axis at speed 0.2 moves 0.2 units each frame.
           transform.position += new Vector3(h * speed, v * speed, 0);
        }

        //If Bot
        if (isPlayer == false)
        {
            transform.position += new Vector3(xVal * speed, yVal * speed, 0);
        }


        //Move limits
        transform.position = new Vector3
        (
            Mathf.Clamp(transform.position.x, -90, 90),
            Mathf.Clamp(transform.position.y, -90, 90),
            transform.position.z
        );
       



        // Base spin is rotationSpeed degrees per frame about z; Stats sets rotationSpeed to a
        // twentieth of RPM, or 1 below 10 RPM.
        spinner.transform.Rotate(0f, 0f, rotationSpeed);



        if (activateExtraSpin == true)
        {
            // Extra spin grows by a tenth of rotationSpeed each frame; e.g. from 5 with
            // rotationSpeed 5 it passes 20 after 31 frames, then the spinning sprite shows and a
            // five-second timer starts before the normal sprite returns.
            extraSpinValue += rotationSpeed / 10;
            spinner.transform.Rotate(0f, 0f, extraSpinValue);
            if (extraSpinValue > 20)
            {
                spriteHolder[currentSpinner].GetComponent<SpriteRenderer>().sprite = spinning[currentSpinner];
                activateExtraSpin = false;
                checkExtraSpin = true;
            }
        }

        if (checkExtraSpin == true)
        {
            extraSpinCounter += Time.deltaTime;
            if (extraSpinCounter > 5)
            {
                extraSpinCounter = 0;
                checkExtraSpin = false;
                spriteHolder[currentSpinner].GetComponent<SpriteRenderer>().sprite = normal[currentSpinner];
            }
        }

        if (dash == true)
        {
            // If Dash was called with no stick input, the dash waits here for the first non-zero
            // input and then uses it at three times strength.
            if(waitForInputs == true)
            {
                if(CrossPlatformInputManager.GetAxis("Horizontal") !=0 || CrossPlatformInputManager.GetAxis("Vertical") !=0)
                {                
                    dashX = CrossPlatformInputManager.GetAxis("Horizontal") * 3;
                    dashY = CrossPlatformInputManager.GetAxis("Vertical") * 3;
                    waitForInputs = false;
                }
            }
            else
            {
                // The dash adds 0.7 of dashX and dashY each frame while normal speed is cut to a
                // fifth of speedHolder, until the object is more than 7 units from where the dash
                // began.
                transform.position += new Vector3(dashX * 0.7f, dashY * 0.7f, 0);
                if (Vector2.Distance(dashedPos, transform.position) > 7)
                {
                    dash = false;
                    speed = speedHolder;
                }
                else
                {
                    speed = speedHolder / 5;
                }
            }
           
        }


        //This code will basically move back the object when it collides with and object
        if (increaseSpeed == true)
        {
            // Speed climbs back by a fiftieth of speedHolder per frame and is capped at
            // speedHolder, so from 0 it takes about 50 frames.
            if (speed < speedHolder)
            {
                speed += speedHolder / 50;
            }
            else if (speed >= speedHolder)
            {
                speed = speedHolder;
                increaseSpeed = false;
            }
        }

        if (reducePosition == true)
        {
            // The push-back step is 0.55 per frame for the player and 0.2 for bots along the
            // normalised xForce and yForce, and stops once more than 7 units from the side that
            // was touched.
            if (isPlayer == true)
            {
                transform.position += new Vector3(xForce * 0.55f, yForce * 0.55f, 0);
            }
            if (isPlayer == false)
            {
                transform.position += new Vector3(xForce * 0.2f, yForce * 0.2f, 0);
            }

            //Stop moving forward or limit how much the object will move
            if (Vector2.Distance(bouncedPos, transform.position) > 7)
            {
                reducePosition = false;
                increaseSpeed = true;
            }
        }

        if(speedUpBool == true)
        {           
            // The boost lasts four seconds of game time; speed is then set to speedHolder, which
            // also drops any other speed change made meanwhile.
            speedBoostTimer += Time.deltaTime;
            if(speedBoostTimer > 4)
            {
                speedBoostTimer = 0;
                speedUpBool = false;
                speed = speedHolder;
            }
        }
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        //If collide with Bearing
        if(other.tag == "Bearing")
        {
            // Each bearing adds 2 score and speedIncrease RPM on Stats, and is destroyed; only the
            // player's score text is updated.
            currentScore += 2;
            if (isPlayer == true)
            {
                currentScoreText.text = "Score:     " + currentScore.ToString("f0");
            }
            Destroy(other.gameObject);

            //Clockspeed
            GetComponent<Stats>().spinningRPM += speedIncrease;
        }
        else if (other.gameObject.tag == "Sides")
        {
            bouncedPos = other.gameObject.transform.position;

            //Mssure how much to reduce position based on direction

            if (isPlayer == true)
            {
                // The push-back is opposite to the player's stick direction, and to a bot's own
                // xVal/yVal.
                xForce = -CrossPlatformInputManager.GetAxis("Horizontal");
                yForce = -CrossPlatformInputManager.GetAxis("Vertical");
            }

            if (isPlayer == false)
            {
                xForce = -xVal;
                yForce = -yVal;
            }

          

            // With no direction at all, the else branch below divides 0 by 0 and Mathf.Sign(0)
            // returns 1, so these flags put zero axes back to 0 and no push-back starts.
            bool xZero = false;
            bool yZero = false;

            if (xForce == 0)
            {
                xZero = true;
            }
            if (yForce == 0)
            {
                yZero = true;
            }

            //Magnitude to normalize less or greater than 1
            float xPow = Mathf.Abs(xForce) * 12;
            float yPow = Mathf.Abs(yForce) * 12;

            bool xLarger = false;

            // Subtracting 1 on both sides does not change the comparison, so xLarger is true only
            // when the x force is larger in size than the y force.
            if(xPow - 1 > yPow -1)
            {
                xLarger = true;
            }
            else if(yPow > xPow)
            {
                xLarger = false;
            }
            else if(xPow == yPow)
            {
                xLarger = false;
            }



            if(xLarger == true)
            {
                // Scales the larger axis to 1 or -1 and keeps the ratio and signs. Example: x
                // -0.8, y 0.4 gives x -1, y 0.5.
                yForce = yForce / Mathf.Abs(xForce);             
                xForce = Mathf.Sign(xForce);
            }
            else if (xLarger == false)
            {

                // The mirrored case for y larger or equal: e.g. x 0.3, y -0.6 gives x 0.5, y -1.
                xForce = xForce / Mathf.Abs(yForce);
                yForce = Mathf.Sign(yForce);
            }

            if (xZero == true)
            {
                xForce = 0;
            }
            if(yZero == true)
            {
                yForce = 0;
            }


            // Starting a push-back cancels a dash and stops movement, and speed recovery begins on
            // the next frame while the push-back is still running.
            if (xForce != 0 || yForce != 0)
            {
                dash = false;
                reducePosition = true;
                speed = 0;
                increaseSpeed = true;
            }
        }


        

        //ReduceHealth
        if (other.gameObject.tag == "Sides")
        {
            // Damage reads the Stats on the side's grandparent, so a Sides object must sit two
            // levels below a spinner with Stats. The player is hurt only by a strictly faster
            // spinner, a bot by one at least as fast.
            if (isPlayer == true)
            {
                if (other.gameObject.transform.parent.transform.parent.GetComponent<Stats>().spinningRPM >
           GetComponent<Stats>().spinningRPM)
                {
                    // The cast comes before the division, so it is integer division: RPM 250.7
                    // gives 250 / 3 = 83.
                    GetComponent<Stats>().ReduceHealth(((int)other.gameObject.transform.parent.transform.parent.GetComponent<Stats>().spinningRPM / 3), gameObject);
                }

            }
            else if (other.gameObject.transform.parent.transform.parent.GetComponent<Stats>().spinningRPM >=
                GetComponent<Stats>().spinningRPM)
            {
                // A bot passes the side object, so Stats can climb to that side's grandparent to
                // credit a player with a taken spinner.
                GetComponent<Stats>().ReduceHealth(((int)other.gameObject.transform.parent.transform.parent.GetComponent<Stats>().spinningRPM / 2), other.gameObject);
            }
        }
    }

    public void Dash()
    {
        if (CrossPlatformInputManager.GetAxis("Horizontal") != 0 || CrossPlatformInputManager.GetAxis("Vertical") != 0)
        {
            dashX = CrossPlatformInputManager.GetAxis("Horizontal");
            dashY = CrossPlatformInputManager.GetAxis("Vertical");
        }
        else
        {
            waitForInputs = true;
        }
        // dashedPos is the start point from which the 7-unit dash limit is measured.
        dashedPos = transform.position;
        dash = true;
    }

    public void ActivateExtraSpin()
    {
        activateExtraSpin = true;
    }

    public void SpeedUp()
    {
        // The boost applies only when none is running, so repeated calls do not stack; e.g. speed
        // 0.2 becomes 0.5.
        if (speedUpBool == false)
        {
            speed *= 2.5f;
            speedUpBool = true;
        }
        
    }

}
