/*
 * Spawns the AI opponents and keeps a live ranking of every object tagged Player by the
 * spinningRPM in its Stats. Start places a random number of AI players in a square around the
 * origin, gives each a random name and starting RPM, and sorts the list once. Update then rebuilds
 * and re-sorts the list every frame. It writes the top entries into topPlayers and shows the main
 * player's rank and the size of the field, so every object tagged Player needs a Stats component.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Leaderboards : MonoBehaviour 
{
	public int minimunPlayers;
	public int maxPlayers;
	public Vector3 squareTopRighttPos;
	float minX, maxX, minY, maxY, randomPosX, randomPosY;
	Vector3 instaPos;
	public int currentNumberPlayers;
	public float[] startingRPM;
	public GameObject mainPlayer;
	public GameObject aiPlayerPrefab;
	public GameObject[] aiPlayers;
	public Text[] topPlayers;
	public Text yourPlayer;
	public Text scoreCompared;
	public GameObject[] allPlayersArray;
	public List <string> namesList = new List<string>();
	float[] allRPMS;
	public List<GameObject> allPlayers = new List<GameObject>();
	string playerName;

	// Use this for initialization
	void Start () 
	{

		//should already be loaded
		playerName = PlayerPrefs.GetString("PlayerName");

		// The upper bound is exclusive, so minimunPlayers to maxPlayers - 1 opponents spawn.
		int randomPlayerAmount = Random.Range(minimunPlayers, maxPlayers);

		minX = -squareTopRighttPos.x;
		maxX = squareTopRighttPos.x;
		minY = -squareTopRighttPos.y;
		maxY = squareTopRighttPos.y;


		GameObject recentInsta = null;

		for(int i = 0; i < randomPlayerAmount; i++)
		{

			randomPosX = Random.Range(minX, maxX);
			randomPosY = Random.Range(minY, maxY);
			
			instaPos = new Vector3(randomPosX, randomPosY, 5);
			recentInsta = Instantiate(aiPlayerPrefab, instaPos, Quaternion.identity) as GameObject;
			recentInsta.SetActive(true);
			currentNumberPlayers++;


			// namesList and startingRPM must not be empty, and names may repeat between opponents.
			recentInsta.GetComponent<Stats>().name = namesList[Random.Range(0, namesList.Count)];
			recentInsta.GetComponent<Stats>().spinningRPM = startingRPM[Random.Range(0, startingRPM.Length)];

		}

		//Add children so I can rearrange then so highest RPM is highest
		allPlayersArray = GameObject.FindGameObjectsWithTag("Player");

		foreach (GameObject obj in allPlayersArray)
		{
			allPlayers.Add(obj);
		}

		//Sort by high value first. This will always have the highest value be the top of the list.
		for(int i = 0; i < allPlayers.Count - 1; i++)
		{
			for(int j = i + 1; j < allPlayers.Count; j++)
			{
				// Swaps whenever a later entry has a higher RPM, so position i ends up with the
				// highest RPM among the rest; entries with equal RPM are not swapped against each
				// other.
				if(allPlayers[i].GetComponent<Stats>().spinningRPM < allPlayers[j].GetComponent<Stats>().spinningRPM)
				{
					GameObject tempValue = allPlayers[i];
					allPlayers[i] = allPlayers[j];
					allPlayers[j] = tempValue;
					
				}
			}
		}

	}
	
	// Update is called once per frame
	void Update ()
	{

		// Rebuilt every frame, so destroyed players drop out and changes in RPM reorder the
		// ranking.
		allPlayersArray = GameObject.FindGameObjectsWithTag("Player");

		allPlayers.Clear();
		foreach (GameObject obj in allPlayersArray)
		{
			allPlayers.Add(obj);
		}

		
		for(int i = 0; i < allPlayers.Count - 1; i++)
		{
			for(int j = i + 1; j < allPlayers.Count; j++)
			{
				if(allPlayers[i].GetComponent<Stats>().spinningRPM < allPlayers[j].GetComponent<Stats>().spinningRPM)
				{
					GameObject tempValue = allPlayers[i];
					allPlayers[i] = allPlayers[j];
					allPlayers[j] = tempValue;
					
				}
			}
		}


		// Slots beyond the tagged players left in play are emptied.
		for(int i = 0; i < topPlayers.Length; i++)
		{
			// F0 rounds the RPM to a whole number, so rank 1 with 512.6 shows the rank, a dot, the
			// name and 513.
			topPlayers[i].text = i < allPlayers.Count ? (i + 1) + ". " + allPlayers[i].GetComponent<Stats>().name + " " + allPlayers[i].GetComponent<Stats>().spinningRPM.ToString("F0") : "";
		}

		for(int i = 0; i < allPlayers.Count; i++)
		{
			// Example: with RPMs 500, 400 and 300 and the main player at 400, the main player is
			// at position 2 and the texts read 2 with playerName and 400, and "# 2 of 3".
			if(allPlayers[i] == mainPlayer)
			{
				// Shows playerName read from PlayerPrefs, not the name in Stats.
				yourPlayer.text = (i+1) + ". " + playerName + " " + mainPlayer.GetComponent<Stats>().spinningRPM.ToString("F0");
				scoreCompared.text = "# " + (i + 1) + " of " + allPlayers.Count;
			}
		}


	}





}
