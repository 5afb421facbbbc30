/*
 * Checks GameplayScene through the host's load, frames, mouse and click commands: the piece
 * chasing the mouse, the camera held in a box, food spawning and being eaten, pieces eating
 * smaller ones, enemies walking waypoint loops, the leaderboard, replay, ad rewards and the wipe
 * of saved values. Most tests start from Scene. They stage each contact by moving or rescaling
 * objects, found by name or tag, before running a frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameplaySceneTests : Game
{
	/// <summary>
	/// Enemies share the Players tag with the player and are told apart from it only by name.
	/// </summary>
	static GameObject[] Enemies() => Tagged("Players").Where(p => p.name != "Player").ToArray();

	// Loads the scene and runs its first frame; "alone" leaves the player with no enemies or food.
	static GameObject Scene(bool alone)
	{
		Do("load GameplayScene", "frames 1");
		if (alone)
			foreach (GameObject other in Enemies().Concat(Tagged("Circle")).Append(Find("Food")))
				Object.Destroy(other);
		Do("frames 1");
		return Find("Player");
	}

	[Fact]
	public void ThePieceFollowsTheMouseSlowerAsItGrowsAndTheCameraFollowsInItsBox()
	{
		GameObject player = Scene(alone: true);
		// The mouse at x 800 is the right edge of the screen. Over 60 frames the piece covers 5
		// units at scale 1 but only 2.5 at scale 2.
		Do("mouse 800 300", "frames 60");
		Assert.Equal(5, player.transform.position.x, 1);
		player.transform.localScale = new Vector3(2, 2, 2);
		Do("frames 60");
		Assert.Equal(7.5f, player.transform.position.x, 1);
		// The camera stops at x 30, the edge of its box. The player's expected x, 30 + 10 × 800 /
		// 600 ≈ 43.3, is the screen's right edge in world units for an 800 by 600 screen that
		// shows 10 units above its centre.
		Do("frames 1200");
		Assert.Equal(30, Camera.main.transform.position.x);
		Assert.Equal(-10, Camera.main.transform.position.z);
		Assert.Equal(30 + 10 * 800 / 600f, player.transform.position.x, 1);
	}

	[Fact]
	public void FoodAppearsInItsBoxAndEatingItGrowsAndSpeedsUpBelowTheCaps()
	{
		GameObject player = Scene(alone: false);
		int before = Tagged("Circle").Length;
		// Thirty frames add exactly one circle, and every circle lies from -20 inclusive to 20
		// exclusive on both axes.
		Do("frames 30");
		Assert.Equal(before + 1, Tagged("Circle").Length);
		Assert.All(Tagged("Circle"), food => Assert.True(food.transform.position.x >= -20 && food.transform.position.x < 20 && food.transform.position.y >= -20 && food.transform.position.y < 20));

		// With the enemies gone, only the player can eat the circle placed on it.
		foreach (GameObject enemy in Enemies())
			Object.Destroy(enemy);
		Move move = player.GetComponent<Move>();
		Tagged("Circle")[0].transform.position = player.transform.position;
		Do("frames 1");
		Assert.Equal(1.1f, player.transform.localScale.x, 4);
		Assert.Equal(5.5f, move.speed);

		// At scale 10 and speed 20, one more circle changes neither value.
		player.transform.localScale = new Vector3(10, 10, 10);
		move.speed = 20;
		Tagged("Circle")[0].transform.position = player.transform.position;
		Do("frames 1");
		Assert.Equal(10, player.transform.localScale.x);
		Assert.Equal(20, move.speed);
	}

	[Fact]
	public void AnEnemyEatsFoodAndGrows()
	{
		Scene(alone: false);
		GameObject enemy = Enemies()[0];
		float scale = enemy.transform.localScale.x;
		// The enemy grows by the same 0.1 step as the player.
		Tagged("Circle")[0].transform.position = enemy.transform.position;
		Do("frames 1");
		Assert.Equal(scale + 0.1f, enemy.transform.localScale.x, 4);
	}

	[Fact]
	public void TheBiggerPieceEatsTheSmallerAndABiggerEnemyEndsThePlayersRound()
	{
		GameObject player = Scene(alone: false);
		GameObject[] enemies = Enemies();
		// Only three enemies are kept, so no other piece takes part in the contacts staged here.
		// Enemy 0, at scale 0.5, is eaten. Enemies 1 and 2, at 1.05 and 1, are parked together
		// with their followers off, and both survive.
		foreach (GameObject other in enemies.Skip(3))
			Object.Destroy(other);
		Vector3 away = new Vector3(100, 100, 0);
		enemies[0].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		enemies[0].transform.position = player.transform.position;
		enemies[1].transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
		enemies[2].transform.localScale = new Vector3(1, 1, 1);
		enemies[1].transform.position = enemies[2].transform.position = away;
		enemies[1].GetComponent<PathFollower>().enabled = enemies[2].GetComponent<PathFollower>().enabled = false;
		Do("frames 1");
		Assert.True(enemies[0] == null);
		Assert.True(enemies[1] != null && enemies[2] != null);

		enemies[1].transform.localScale = new Vector3(2, 2, 2);
		// At scale 2, enemy 1 eats the player and CamMovement leaves the camera. The next 90
		// frames add no food.
		enemies[1].transform.position = player.transform.position;
		Do("frames 1");
		Assert.True(player == null);
		Assert.Null(Camera.main.GetComponent<CamMovement>());
		int food = Tagged("Circle").Length;
		Do("frames 90");
		Assert.Equal(food, Tagged("Circle").Length);
	}

	[Fact]
	public void EnemiesSpawnAtTheSpawnPointsAndWalkTheirFourWaypointsInALoop()
	{
		// Random numbers under which no two enemies share a spawn point, so none is eaten there.
		Random.source = new System.Random(2);
		Do("load GameplayScene", "frames 1");
		Transform[] spawnPoints = Find("CharacterSpawn").GetComponent<CharacterSpawn>().spawnPos;
		Assert.InRange(Enemies().Length, 6, 8);
		Assert.All(Enemies(), enemy =>
		{
			Assert.InRange(enemy.transform.localScale.x, 0.3f, 1f);
			Assert.Contains(spawnPoints, point => Vector2.Distance(point.position, enemy.transform.position) < 0.1f);
		});

		PathFollower walker = Enemies()[0].GetComponent<PathFollower>();
		foreach (GameObject other in Enemies().Skip(1).Append(Find("Player")).Append(Find("Food")))
			Object.Destroy(other);
		Assert.Equal(4, walker.path.Length);
		Assert.All(walker.path, point => Assert.Contains(walker.allPaths, waypoint => waypoint == point));
		var visited = new System.Collections.Generic.List<int> { walker.currentPoint };
		// Each change of currentPoint is recorded until there are five entries. The sequence 0, 1,
		// 2, 3, 0 means the walker visited all four waypoints in order and returned to the first.
		for (int frame = 0; frame < 4000 && visited.Count < 5; frame++)
		{
			Do("frames 1");
			if (walker.currentPoint != visited.Last())
				visited.Add(walker.currentPoint);
		}
		Assert.Equal(new[] { 0, 1, 2, 3, 0 }, visited);
	}

	[Fact]
	public void LeaderboardShowsOneNameSet()
	{
		Scene(alone: false);
		Leaderboard board = Find("Leaderboard").GetComponent<Leaderboard>();
		string[] shown = Enumerable.Range(1, 5).Select(i => TextOf("Board" + i)).ToArray();
		// The five Board texts must match one whole name array, in order.
		Assert.Contains(new[] { board.players, board.players2, board.players3, board.players4, board.players5 }, names => names.SequenceEqual(shown));
	}

	[Fact]
	public void ReplayReloadsTheScene()
	{
		GameObject player = Scene(alone: true);
		Do("click Replay", "frames 1");
		Assert.True(player == null);
		Assert.NotNull(Find("Player"));
		Assert.NotEmpty(Enemies());
	}

	[Fact]
	public void AFinishedAdPaysCoinsAndASkippedOneNothing()
	{
		Scene(alone: false);
		Do("click Ad 1");
		Assert.False(Open("ContinueMessage"));
		Assert.True(Open("VideoCompleted"));
		Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
		Do("click Ad 0");
		Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
		// Two finished ads make 100 coins. The stub's nextResult goes back to Finished after each
		// show, so only the ad right after it is set comes out Skipped.
		Advertisement.nextResult = ShowResult.Skipped;
		Do("click Ad 0");
		Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void TheSceneWipesTheSavedValuesWhenItStarts()
	{
		PlayerPrefs.SetInt("Coins", 100);
		Do("load GameplayScene", "frames 1");
		Assert.Empty(PlayerPrefs.values);
	}
}
