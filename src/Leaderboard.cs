/*
 * Fills five leaderboard text slots with names from one of five name lists, chosen at random when
 * the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Leaderboard : MonoBehaviour {
	public Text[] leaderboardChart;
	public string[] players;
	public string[] players2;
	public string[] players3;
	public string[] players4;
	public string[] players5;

	// Use this for initialization
	void Start () {

		// Yields 1 to 5, which picks one list; that list and leaderboardChart each need at least
		// five entries.
		int selectedArray = Random.Range(1, 6);

		for(int i = 0; i < 5; i++)
		{
			if(selectedArray == 1)
			{
				leaderboardChart[i].text = players[i];
			}

			if(selectedArray == 2)
			{
				leaderboardChart[i].text = players2[i];
			}

			if(selectedArray == 3)
			{
				leaderboardChart[i].text = players3[i];
			}

			if(selectedArray == 4)
			{
				leaderboardChart[i].text = players4[i];
			}

			if(selectedArray == 5)
			{
				leaderboardChart[i].text = players5[i];
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
