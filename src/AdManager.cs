using UnityEngine;

public class AdManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// MainMenu and WatchAd have empty bodies, so wiring a button to them does nothing.
	/// </summary>
	public void MainMenu()
	{

	}

	public void WatchAd()
	{

	}
}
