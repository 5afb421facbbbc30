using UnityEngine;

public class DeletePrefabs : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Wipes every saved value, coins and ad timer included, each time this scene starts.
		PlayerPrefs.DeleteAll();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
