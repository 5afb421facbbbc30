using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a top's RPM, which is its health: hits lower it, and at zero or below the top scatters
/// bearings and is removed.
/// </summary>
public class Stats : MonoBehaviour
{
    //all variables and gameobject are not private because they must be edited in the inspector

    public GameObject gameFinishedMessage;
    public GameObject joystickControls;
    public bool isPlayer;
    public string name;
    public float spinningRPM;
    public Text rpmText;
    public Text rmpText2;
    public GameObject bearing;
    public Transform[] triSidesPos;
    public float yOffset, xOffset;
    public int bearingCounter;



    void Start()//setting up variables for the player
    {
        if (isPlayer == true)
        {
            // The player's RPM is read from storage; MainMenu and Restart write 0 to it before
            // loading a scene.
            spinningRPM = PlayerPrefs.GetFloat("RPM");
        }

    }

    void Update()
    {
        //Normal ui
        rpmText.text = spinningRPM.ToString("f0");
        
        if (isPlayer == true)
        {
            rmpText2.text = "RPM:     " + spinningRPM.ToString("f0");
        }

        //Limits the speed when u get close to zero
        if (spinningRPM < 1500 && spinningRPM >= 10)
        {
            // Spin speed follows RPM / 20 below 1500 (e.g. 600 RPM gives 30 per frame), has a
            // floor of 1 below 10, and is left unchanged at 1500 or more.
            gameObject.GetComponent<SpinMovement>().rotationSpeed = spinningRPM / 20;
        }
        else if (spinningRPM < 10)
        {
            gameObject.GetComponent<SpinMovement>().rotationSpeed = 1;
        }

       
    }


    //If the RPM hits 0 the bearings will be generated
    public void ReduceHealth(int quantity, GameObject player)
    {
        float oldRPM = spinningRPM;
        spinningRPM -= quantity;
       

        if (spinningRPM <= 0)
        {
            

            //generating bearings pice calculation (more spins more bearings)
            float amountToInstantiate = oldRPM / 3;
            // The bearing count uses the RPM before the hit. Example: old RPM 300 gives 100, a
            // random value from 50 to 100, doubled and truncated to 100 to 200 bearings.
            amountToInstantiate = Random.Range(amountToInstantiate / 2, amountToInstantiate);



            xOffset = gameObject.GetComponent<SpinMovement>().spinner.transform.localScale.x / 10;
            yOffset = gameObject.GetComponent<SpinMovement>().spinner.transform.localScale.y / 10;

            //ampunt of bearings to give
            amountToInstantiate = ((int)(amountToInstantiate * 2));

            //Generation
            for (int i = 0; i < amountToInstantiate; i++)
            {
                //Bearing pos generated at the moment
                Vector3 lerpPos = new Vector3(Random.Range(0, xOffset), Random.Range(0, yOffset), 5f);

                //bearing generation
                GameObject bearingHolder = Instantiate(bearing, transform.position, Quaternion.identity) as GameObject;

                //get the terminal position calculated for each bearing
                float dist = Vector2.Distance(transform.position, triSidesPos[0].position) * 8;
                // Each bearing flies to a random point in a square around the top, sized eight
                // times the distance to the first side marker.
                xOffset = transform.position.x + Random.Range(-dist, dist);
                yOffset = transform.position.y + Random.Range(-dist, dist);
                bearingHolder.GetComponent<BearingExp>().lerpPos = new Vector3(xOffset, yOffset, -5);
                

                //bearing lerp to terminal pos and calculations for that, 3 steps
                bearingHolder.GetComponent<BearingExp>().startLerping = true;
                bearingHolder.GetComponent<BearingExp>().pointA = new Vector2(transform.position.x, transform.position.y);
                bearingHolder.GetComponent<BearingExp>().pointB = new Vector2(triSidesPos[0].position.x, triSidesPos[0].position.y);

                //Set the bearings active
                bearingHolder.SetActive(true);
                //Bearing count to keep track of extra spins
                bearingCounter++;

            }




            //If the Rpm <= 0 and is player then show the game finished message
            if (gameObject.GetComponent<SpinMovement>().isPlayer == true)
            {
                int coins;
                coins = PlayerPrefs.GetInt("Coins");
                // The player earns a fifth of the score as coins.
                coins += (gameObject.GetComponent<SpinMovement>().currentScore / 5);
                PlayerPrefs.SetInt("Coins", coins);

                gameFinishedMessage.SetActive(true);
                gameObject.SetActive(false);

            }
            else //Destroy if bot
            {
                GameObject actualPlayer;
                // player must be the hitting top's "Sides" object, two levels below that top, so a
                // kill by the player raises its count.
                actualPlayer = player.transform.parent.transform.parent.gameObject;
                if (actualPlayer.GetComponent<SpinMovement>().isPlayer == true)
                {
                    actualPlayer.GetComponent<SpinMovement>().spinnersTaken++;
                    actualPlayer.GetComponent<SpinMovement>().spinnersTakenText.text = actualPlayer.GetComponent<SpinMovement>().spinnersTaken.ToString("f0");
                }
                Destroy(gameObject);
            }

        }
    }





}
