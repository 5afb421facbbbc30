/*
 * Destroys its own object once more than three seconds have accumulated.
 */
using UnityEngine;

public class EffectRemoval : MonoBehaviour {

    private float timer;

	void Update () {

        timer += Time.deltaTime;

        if(timer >3)
        {
            Destroy(gameObject);
        }
		
	}
}
