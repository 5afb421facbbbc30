/*
 * Checks the MySpinner.io18 arena: the name and look carried over from the menu, stick movement
 * and camera bounds, bearings, bots and their steering, clashes between sides and spinners, the
 * end of a bot and of the player, the leaderboard, the ability buttons, and the scene buttons that
 * zero the saved RPM. Arena saves an RPM before loading and parks the player. BotBeside moves the
 * first bot next to it with a chosen RPM, so each clash is staged before the next frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RpmArenaTests : Game
{
	// Loads the arena with the player's saved RPM, runs its first frame and takes the player to a
	// corner where nothing spawns.
	static GameObject Arena(float rpm)
	{
		PlayerPrefs.SetFloat("RPM", rpm);
		Do("load MySpinner.io18", "frames 1");
		GameObject player = Find("Player");
		player.transform.position = new Vector3(-85, -85, 0);
		return player;
	}

	/// <summary>
	/// Bots carry the Player tag just like the player and are picked out by the name Bot.
	/// </summary>
	static GameObject[] Bots() => Tagged("Player").Where(top => top.name == "Bot").ToArray();

	// A bot beside the player: at (-2.5, 0.75) one of its sides touches the player's spinner, at
	// (2.5, -0.75) one of the player's sides touches its spinner.
	static Stats BotBeside(GameObject player, float x, float y, float rpm)
	{
		GameObject bot = Bots()[0];
		bot.transform.position = player.transform.position + new Vector3(x, y, 0);
		bot.GetComponent<Stats>().spinningRPM = rpm;
		return bot.GetComponent<Stats>();
	}

	[Fact]
	public void PlaySavesTheNameAndLoadsTheArena()
	{
		Do("load MainMenu", "type Ann", "click Play", "frames 1");
		Assert.Equal("Ann", PlayerPrefs.GetString("PlayerName"));
		// The You line holds a rank, the typed name and 0.
		Assert.Matches(@"^\d+\. Ann 0$", TextOf("You"));
	}

	[Fact]
	public void SavedSpinnerAndBackgroundAreShown()
	{
		PlayerPrefs.SetInt("Spinner", 2);
		PlayerPrefs.SetInt("Background", 1);
		Do("load MySpinner.io18", "frames 1");
		Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(0, 4).Select(i => Open("PlayerHolder" + i)));
		Assert.Equal("Background1", Find("Background").GetComponent<Renderer>().material.name);
	}

	[Fact]
	public void StickMovesThePlayerInsideTheArenaAndTheCameraFollowsInItsBox()
	{
		PlayerPrefs.SetFloat("RPM", 5000);
		Do("load MySpinner.io18", "stick 1 1", "frames 600");
		// At 5000 RPM, 600 frames of stick (1, 1) leave the player held at (90, 90) and the camera
		// at (80, 80, -10). Comparing ToString output, which rounds to two decimals, hides small
		// float error.
		Assert.Equal(new Vector3(90, 90, 0).ToString(), Find("Player").transform.position.ToString());
		Assert.Equal(new Vector3(80, 80, -10).ToString(), Find("Main Camera").transform.position.ToString());
	}

	[Fact]
	public void BearingsAreScatteredAndOneGivesScoreAndRpm()
	{
		GameObject player = Arena(0);
		Assert.InRange(Tagged("Bearing").Length, 40, Find("BearingSpawner").GetComponent<BearingSpawner>().spawnedBearings);
		Tagged("Bearing")[0].transform.position = player.transform.position;
		Do("frames 1");
		// From 0 RPM, one bearing shows a score of 2 and 50 RPM and makes rotationSpeed 2.5.
		Assert.Equal("Score:     2", TextOf("Score"));
		Assert.Equal("RPM:     50", TextOf("RPM"));
		Assert.Equal(2.5f, player.GetComponent<SpinMovement>().rotationSpeed);
	}

	[Fact]
	public void BotsSpawnWithNamesAndRpmsAndSteerToTheNearestThing()
	{
		GameObject player = Arena(0);
		Leaderboards board = Find("Leaderboards").GetComponent<Leaderboards>();
		// The bot count runs from minimunPlayers to one under maxPlayers, and each bot's name and
		// RPM come from the leaderboard's lists.
		Assert.InRange(Bots().Length, board.minimunPlayers, board.maxPlayers - 1);
		Assert.All(Bots().Select(bot => bot.GetComponent<Stats>()), stats =>
		{
			Assert.Contains(stats.name, board.namesList);
			Assert.Contains(stats.spinningRPM, board.startingRPM);
		});

		// Near the origin a collider's local position is near, but only the bearing really is.
		foreach (GameObject other in Tagged("Bearing").Skip(1).Concat(Bots().Skip(1)))
			Object.Destroy(other);
		Do("frames 1");
		GameObject bot = Bots()[0], bearing = Tagged("Bearing")[0];
		bot.transform.position = new Vector3(0, 0, 0);
		player.transform.position = new Vector3(5, 0, 0);
		bearing.transform.position = new Vector3(-3.5f, 0, 0);
		// With the bot at the origin, the bearing 3.5 units to its left is nearer than the player
		// 5 units to its right, so the brain picks the bearing and xVal turns negative.
		Do("frames 1");
		Assert.Same(bearing, Find("BotBrain").GetComponent<AI>().nearestObj);
		Assert.True(bot.GetComponent<SpinMovement>().xVal < 0);

		// Alone, the bot's circle grows until it reaches the player.
		Object.Destroy(bearing);
		player.transform.position = new Vector3(20, 0, 0);
		// With the bearing gone and the player 20 units away, the brain's circle reaches 32 after
		// 5 frames and xVal turns positive, toward the player.
		Do("frames 5");
		Assert.Equal(32, Find("BotBrain").GetComponent<CircleCollider2D>().radius);
		Assert.True(bot.GetComponent<SpinMovement>().xVal > 0);
	}

	[Fact]
	public void ClashWithAFasterSidePushesThePlayerBackAndCostsAThirdOfItsRpm()
	{
		GameObject player = Arena(900);
		Stats bot = BotBeside(player, -2.5f, 0.75f, 1200);
		Do("stick -1 0", "frames 5");
		// The player at 900 RPM meets a 1200 side and drops to 500, while the bot keeps 1200. The
		// player ends right of -85 even though the stick pushes left.
		Assert.Equal(500, player.GetComponent<Stats>().spinningRPM);
		Assert.Equal(1200, bot.spinningRPM);
		Assert.True(player.transform.position.x > -85);

		// Into a side on the right, level or rising: pushed back left, and down as much as it rose.
		foreach ((float x, float y, string stick) in new[] { (2.5f, 0.75f, "stick 1 0"), (2.15f, 1.6f, "stick 1 0.5") })
		{
			player.transform.position = new Vector3(-75, -75, 0);
			BotBeside(player, x, y, 500);
			Do(stick, "frames 5");
			// In both cases the player ends 1 to 5 units left of -75 and no higher than -75.
			Assert.InRange(player.transform.position.x, -80, -76);
			Assert.True(player.transform.position.y <= -75);
		}

		// A bot that runs into the resting player's side is pushed back against its own direction.
		Do("stick 0 0", "frames 60");
		SpinMovement botMove = BotBeside(player, 5, -0.75f, 1200).GetComponent<SpinMovement>();
		FramesWhile(() => !botMove.reducePosition, 60);
		float contact = botMove.transform.position.x;
		Do("frames 5");
		// The bot comes from the right. Five frames after its push-back begins, it is right of the
		// contact point.
		Assert.True(botMove.transform.position.x > contact);
	}

	[Fact]
	public void ABotAtZeroRpmScattersBearingsAndCountsAsAKill()
	{
		GameObject player = Arena(1200);
		Stats bot = BotBeside(player, 2.5f, -0.75f, 150);
		Vector3 end = bot.transform.position;
		Do("frames 1");
		Assert.True(bot == null);
		Assert.Equal("1", TextOf("Kills"));
		BearingExp[] scattered = Tagged("Bearing").Select(b => b.GetComponent<BearingExp>()).Where(b => b.startLerping).ToArray();
		// At 150 RPM the bot is gone in one frame and counts as a kill, and 50 to 100 bearings
		// start lerping from where it was. Any bearing that is gone 10 frames later is skipped by
		// the null check.
		Assert.InRange(scattered.Length, 50, 100);
		Do("frames 10");
		Assert.Contains(scattered, b => b != null && Vector2.Distance(b.transform.position, end) > 2);
	}

	[Fact]
	public void ThePlayersEndPaysAFifthOfTheScoreAndContinueBringsItBack()
	{
		PlayerPrefs.SetInt("Coins", 5);
		GameObject player = Arena(100);
		player.GetComponent<SpinMovement>().currentScore = 50;
		BotBeside(player, -2.5f, 0.75f, 600);
		Do("frames 1");
		Assert.False(player.activeSelf);
		Assert.True(Open("GameFinished"));
		// The coins go from 5 to 15, adding a fifth of the score of 50.
		Assert.Equal(15, PlayerPrefs.GetInt("Coins"));
		Assert.Contains(Tagged("Bearing"), b => b.GetComponent<BearingExp>().startLerping);

		Do("click Continue");
		Assert.True(player.activeSelf);
		Assert.False(Open("GameFinished"));
		// Continue reactivates the same player with 50 RPM.
		Assert.Equal(50, player.GetComponent<Stats>().spinningRPM);
	}

	[Fact]
	public void LeaderboardSortsByRpmAndRanksThePlayerAmongTheTopsInPlay()
	{
		PlayerPrefs.SetString("PlayerName", "Ann");
		PlayerPrefs.SetFloat("RPM", 5000);
		Do("load MySpinner.io18", "frames 2");
		float[] rpms = Enumerable.Range(1, 5).Select(i => float.Parse(TextOf("Top" + i).Split(' ').Last())).ToArray();
		// The five Top lines end with RPMs in falling order. The player's 5000 comes first, shown
		// as Player on the board but as the saved name Ann on the You line. The rank counts every
		// Player-tagged top.
		Assert.Equal(rpms.OrderByDescending(r => r), rpms);
		Assert.Equal("1. Player 5000", TextOf("Top1"));
		Assert.Equal("1. Ann 5000", TextOf("You"));
		Assert.Equal("# 1 of " + Tagged("Player").Length, TextOf("Rank"));

		// With fewer tops in play than lines, the lines left over are empty.
		foreach (GameObject bot in Bots().Skip(1))
			Object.Destroy(bot);
		Do("frames 2");
		// With one bot left, two tops are in play, so Top3 is empty and the rank reads # 1 of 2.
		Assert.Equal("", TextOf("Top3"));
		Assert.Equal("# 1 of 2", TextOf("Rank"));
	}

	[Fact]
	public void DashSpeedUpAndExtraSpinButtons()
	{
		GameObject player = Arena(900);
		SpinMovement move = player.GetComponent<SpinMovement>();
		Do("stick 1 0", "click Dash", "frames 10");
		Assert.False(move.dash);
		Assert.InRange(player.transform.position.x, -85 + 7, -85 + 10);

		Do("stick 0 0", "click SpeedUp");
		// SpeedUp sets the speed to 1.25, and 241 frames later it is back to 0.5.
		Assert.Equal(1.25f, move.speed);
		Do("frames 241");
		Assert.Equal(0.5f, move.speed);

		SpriteRenderer holder = Find("PlayerHolder0").GetComponent<SpriteRenderer>();
		Do("click ExtraSpin", "frames 5");
		Assert.Equal("Spinning0", holder.sprite.name);
		Do("frames 301");
		Assert.Equal("Normal0", holder.sprite.name);
	}

	[Fact]
	public void MainMenuAndRestartZeroTheSavedRpm()
	{
		PlayerPrefs.SetFloat("RPM", 500);
		// Restart reloads the arena and MainMenu loads the menu, and each leaves the saved RPM at
		// 0.
		Do("load MySpinner.io18", "frames 1", "click Restart");
		Assert.Equal(0f, PlayerPrefs.GetFloat("RPM"));
		Assert.NotNull(Find("Leaderboards"));

		PlayerPrefs.SetFloat("RPM", 500);
		Do("click MainMenu");
		Assert.Equal(0f, PlayerPrefs.GetFloat("RPM"));
		Assert.NotNull(Find("Manager").GetComponent<UIManager>());
	}
}
