using UnityEngine;
using UnityEngine.Advertisements; //use this namespace to call Ad methods.

public class PlayAd : MonoBehaviour {

	public GameObject videoCompleted, continueMessage, player;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	public void ShowAd(int adType)
	{
		// Nothing happens if no ad is ready; neither the callback nor a reward runs.
		if (Advertisement.IsReady ())
		{
			if(adType == 1)
			{
				// adType 1 uses the default placement, adType 0 the "skippable" one; any other
				// value shows nothing.
				string zoneId = string.Empty;
				
				var options = new ShowOptions();
				options.resultCallback = HandleAdResult; //link to function below. This function called after ad attempts.
				Advertisement.Show(zoneId, options);
			}
			else if(adType == 0)
			{
				string zoneId = "skippable";
				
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
		// Only a fully watched ad hides the continue prompt and adds 50 coins to the saved total.
		case ShowResult.Finished:

			continueMessage.SetActive(false);
			
			int currentCoins = PlayerPrefs.GetInt("Coins");
					currentCoins += 50;
					PlayerPrefs.SetInt("Coins", currentCoins);

			videoCompleted.SetActive(true);
			break;

		// A skipped or failed ad gives no reward and only logs.
		case ShowResult.Skipped:
			Debug.Log ("Player didn't fully watch the ad");
			break;

		case ShowResult.Failed:
			Debug.Log ("Player failed to launch the ad");
			break;
		}
	}
}
