using UnityEngine;
using UnityEngine.Advertisements; //use this namespace to call Ad methods.

public class YieldLoad : MonoBehaviour {
	public GameObject Player;
	public GameObject moreCoinsButton;
	public GameObject moreSpeeMessage;
	public GameObject gameFinishedMessage;
	float yieldTime;
	int rewardType;
	public bool mainMenuCanvas;

	// Use this for initialization
	void Start () {

		
		Advertisement.Initialize("YOUR_GAME_ID");

		// A saved timer under 10 seconds clears the ad permission at startup.
		yieldTime = PlayerPrefs.GetFloat("loadAdTime");
		
		if(yieldTime < 10)
		{
			PlayerPrefs.SetInt("canPlayAd", 0);
		}
	
	}

	void FixedUpdate () {
		
		yieldTime = PlayerPrefs.GetFloat("loadAdTime");
		
		//Cap it so I don't have a huge number always adding up to it
		if(yieldTime < 72)
		{
		yieldTime += Time.deltaTime;
		
		PlayerPrefs.SetFloat("loadAdTime", yieldTime);
		}
		
		if(PlayerPrefs.GetInt("canPlayAd") != 1 && yieldTime > 70)
		{
			
			PlayerPrefs.SetInt("canPlayAd", 1); //Can watch an ad		

			moreCoinsButton.SetActive(true);
			
		}
		
	}


	void OnApplicationQuit () {


		PlayerPrefs.SetFloat("RPM", 0);
		PlayerPrefs.SetFloat("loadAdTime", 0);

	}








	public void ShowAd(int adType)
	{
		if (Advertisement.IsReady ())
		{
			if(adType == 0)
			{
				// rewardType is remembered here because the result callback takes no argument;
				// adType 3 gives the same coin reward as 0.
				rewardType = 0;
				string zoneId = string.Empty;

				var options = new ShowOptions();
				options.resultCallback = HandleAdResult; //link to function below. This function called after ad attempts.
				Advertisement.Show(zoneId, options);
			}
			else if(adType == 1)
			{
				rewardType = 1;
				string zoneId = string.Empty;
				
				var options = new ShowOptions();
				options.resultCallback = HandleAdResult; //link to function below. This function called after ad attempts.
				Advertisement.Show(zoneId, options);
			}
			else if(adType == 2)
			{
				rewardType = 2;
				string zoneId = string.Empty;
				
				var options = new ShowOptions();
				options.resultCallback = HandleAdResult; //link to function below. This function called after ad attempts.
				Advertisement.Show(zoneId, options);
			}
			else if(adType == 3)
			{
				rewardType = 0;
				string zoneId = string.Empty;
				
				var options = new ShowOptions();
				options.resultCallback = HandleAdResult; //link to function below. This function called after ad attempts.
				Advertisement.Show(zoneId, options);
			}
			
		}
	}
	
	//Implement resultCallback
	void HandleAdResult(ShowResult result)
	{
		switch (result)
		{
		// Coins 0 add 50, speed 1 adds 100 to the saved RPM and continue 2 revives the player with
		// its current score and unpauses time.
		case ShowResult.Finished:

			if(rewardType == 0)
			{
				int currentCoins = PlayerPrefs.GetInt("Coins");
					currentCoins += 50;
					PlayerPrefs.SetInt("Coins", currentCoins);

			}
			else if(rewardType == 1)
			{

			float RPM = PlayerPrefs.GetFloat("RPM");
			RPM += 100;
			PlayerPrefs.SetFloat("RPM", RPM);
			}
			else if(rewardType == 2)
			{
				Player.SetActive(true);
				Player.GetComponent<Stats>().spinningRPM = Player.GetComponent<SpinMovement>().currentScore;

				Time.timeScale = 1;

				gameFinishedMessage.SetActive(false);
			}

			break;
			
		case ShowResult.Skipped:
			Debug.Log ("Player didn't fully watch the ad");
			break;
			
		case ShowResult.Failed:
			Debug.Log ("Player failed to launch the ad");
			break;
		}
	}
}
