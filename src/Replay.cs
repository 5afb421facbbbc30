using UnityEngine;

public class Replay : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	public void ButtonClick () {

		// Restarts the round by reloading the whole gameplay scene.
		Application.LoadLevel("GameplayScene");
	
	}
}
