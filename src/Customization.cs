/*
 * Tracks a health value shown as an image fill and, when it runs out, scatters bearing objects
 * around its owner and destroys it; it also toggles a leaderboard drop-down through two animators.
 * Within this class only ReduceHealth changes health: each call lowers currentHealth and refreshes
 * the fill, and at zero or below it spawns copies of the bearing prefab, gives each BearingExp a
 * random target, and then destroys the owner. isBoardOpen is the only state the leaderboard
 * handlers share, so successive releases alternate between opening and closing the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class Customization : MonoBehaviour {

    public float sizeIncrease;
    public float healthRegenRate, movementSpeed, damage, maxHealth, currentHealth;
    public GameObject healthUI;
    public GameObject bearing;
    public GameObject exploEffect;
    public Transform[] dualSidesPos;
    public Transform[] triSidesPos;
    public Animator leaderboardButton;
    public Animator dropMenu;
    public int bearingCounter;
    


    float yOffset, xOffset;
    bool canUpgrade, isBoardOpen;

    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	}

    public void IncreaseSize()
    {
    }

    public void HealthRegen()
    {
    }

    public void IncreaseHealthLimit()
    {
    }

    public void MovementSpeed()
    {
    }

    public void Damage()
    {
    }

    public void UpgradeEnds()
    {
    }

    public void UpgradeBearing()
    {
    }

    public void DashForce()
    {
    }

    public void ReduceHealth(float quantity)
    {
        currentHealth -= quantity;
        // The fill is the remaining share of maxHealth, which must be above zero for it to mean
        // anything; e.g. 30 of 120 shows a quarter.
        healthUI.GetComponent<Image>().fillAmount = currentHealth / maxHealth;


        if (currentHealth <= 0)
        {
            //generating bearings pice calculation (bigger spinner more bearings)
            float amountToInstantiate = GetComponent<Movement>().spinner.transform.localScale.x * 10;
            // The count starts at ten times the spinner's x scale, is drawn between half and all
            // of that, then doubled and truncated; e.g. scale 2 gives 20, and a draw of 14.7 gives
            // 29 bearings.
            amountToInstantiate = Random.Range(amountToInstantiate / 2, amountToInstantiate);

            xOffset = GetComponent<Movement>().spinner.transform.localScale.x / 10;
            yOffset = GetComponent<Movement>().spinner.transform.localScale.y / 10;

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
                float dist = Vector2.Distance(transform.position, triSidesPos[0].position) * 4;
                // Each target lies in a square around this object reaching four times its distance
                // to the first tri-side point along each axis; BearingExp then moves the bearing
                // toward it by up to one unit per frame.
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
            Destroy(gameObject);
            
        }
    }



    #region Leaderboards Dropdown
    // UI leaderboard
    public void uiLeaderboardsAnimClickDown()
    {
       leaderboardButton.Play("OnButtonClick");
    }
    // UI Release
    public void uiLeaderboardsAnimClickRelease()
        {
            leaderboardButton.Play("OnButtonRelease");
             // Releases alternate between the open and close animations, while the button's own
             // release animation plays either way.
             if (!isBoardOpen)
             {
                dropMenu.Play("OpenLeaderboard");
                isBoardOpen = true;
             }
          else
             {
                  dropMenu.Play("CloseLeaderBoard");
                       isBoardOpen = false;
             }
        }
    #endregion
}
