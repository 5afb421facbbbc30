/*
 * Checks HealthArena through the host's commands: the player's stick, dash and extra spin, a bot
 * brain's search circle and steering, bearings growing the spinner, contact damage with sparks and
 * scattered bearings, push-back from solid contacts and from the centre, and the leaderboard
 * button's animations. Arena parks the player and Beside places a named bot at an offset from it,
 * so each contact is staged by position before the next frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HealthArenaTests : Game
{
	// Loads the arena, runs its first frame and takes the player to a corner where nothing spawns.
	static GameObject Arena()
	{
		Do("load HealthArena", "frames 1");
		GameObject player = Find("Player");
		player.transform.position = new Vector3(-80, -80, 0);
		return player;
	}

	static GameObject Beside(GameObject player, string bot, float x, float y)
	{
		GameObject top = Find(bot);
		top.transform.position = player.transform.position + new Vector3(x, y, 0);
		return top;
	}

	[Fact]
	public void StickDashAndExtraSpinMoveAndSpinThePlayer()
	{
		PlayerPrefs.SetInt("Spinner", 1);
		GameObject player = Arena();
		Movement move = player.GetComponent<Movement>();
		// A saved Spinner of 1 shows only PlayerHolder1 of the four holders.
		Assert.Equal(new[] { false, true, false, false }, Enumerable.Range(0, 4).Select(i => Open("PlayerHolder" + i)));

		Do("stick 1 0", "frames 10");
		// Ten frames at full stick move the player 5 units, from -80 to -75. Ten dash frames then
		// add 7 to 10 more and end the dash.
		Assert.Equal(-75, player.transform.position.x, 3);
		Do("click Dash", "frames 10");
		Assert.False(move.dash);
		Assert.InRange(player.transform.position.x, -75 + 7, -75 + 10);

		float angle = move.spinner.transform.eulerAngles.z;
		Do("stick 0 0", "click ExtraSpin", "frames 5");
		// Extra spin turns the spinner more in five frames than five steps of rotationSpeed. The
		// Spinning1 sprite shows 15 frames after the click, and Normal1 is back 301 frames later.
		Assert.True(move.spinner.transform.eulerAngles.z - angle > 5 * move.rotationSpeed);
		Do("frames 10");
		Assert.Equal("Spinning1", Find("PlayerHolder1").GetComponent<SpriteRenderer>().sprite.name);
		Do("frames 301");
		Assert.Equal("Normal1", Find("PlayerHolder1").GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void ABotsCircleGrowsWhileEmptyThenItSteersToTheNearestThing()
	{
		Arena();
		Bots brain = Find("BotABrain").GetComponent<Bots>();
		// The two kept bearings leave out the one the brain already targets. Parked at (500, 500),
		// they leave its circle empty, so after 6 frames the radius has grown to 64.
		GameObject[] kept = Tagged("Bearing").Where(b => b != brain.nearestObj).Take(2).ToArray();
		foreach (GameObject other in Tagged("Bearing").Except(kept).Concat(new[] { Find("Player"), Find("BotB"), Find("BotC"), Find("Center") }))
			Object.Destroy(other);
		kept[0].transform.position = kept[1].transform.position = new Vector3(500, 500, 0);
		Do("frames 6");
		Assert.Equal(64, brain.GetComponent<CircleCollider2D>().radius);

		GameObject bot = Find("BotA");
		Vector3 start = bot.transform.position;
		kept[0].transform.position = start + new Vector3(20, 0, 0);
		kept[1].transform.position = start + new Vector3(10, 0, 0);
		// Of bearings 20 and 10 units to the right, the brain picks the nearer one and the bot
		// moves right.
		Do("frames 2");
		Assert.Same(kept[1], brain.nearestObj);
		Assert.True(bot.transform.position.x > start.x);
	}

	[Fact]
	public void ABearingGrowsTheSpinnerAndWidensThePlayersCamera()
	{
		GameObject player = Arena();
		Tagged("Bearing")[0].transform.position = player.transform.position;
		Do("frames 1");
		Assert.Equal(1.05f, player.GetComponent<Movement>().spinner.transform.localScale.x, 4);
		Assert.Equal(10.5f, Camera.main.orthographicSize);
	}

	[Fact]
	public void TouchingASideMakesSparksAndCostsHealthUntilTheTopScattersBearings()
	{
		GameObject player = Arena();
		GameObject bot = Beside(player, "BotA", -2.5f, 0.75f);
		Do("frames 1");
		// One of BotA's sides touches the player's spinner, so its health falls to 80 and its
		// bar's fill to 0.8, that is 80 of 100. The sparks are gone 181 frames later.
		Assert.Equal(80, bot.GetComponent<Customization>().currentHealth);
		Assert.Equal(0.8f, Find("BotAHealth").GetComponent<Image>().fillAmount);
		GameObject sparks = Find("Sparks");
		Assert.NotNull(sparks);
		Do("frames 181");
		Assert.True(sparks == null);

		// A spinner twice the size: one of its sides touches the player's spinner.
		Object.Destroy(bot);
		Do("frames 1");
		bot = Beside(player, "BotB", -3.64f, 2.1f);
		// BotB starts with 20 health and a spinner of scale 2. One contact destroys it and adds 20
		// to 40 bearings.
		bot.GetComponent<Customization>().currentHealth = 20;
		bot.GetComponent<Movement>().spinner.transform.localScale = new Vector3(2, 2, 1);
		int before = Tagged("Bearing").Length;
		Do("frames 1");
		Assert.True(bot == null);
		Assert.InRange(Tagged("Bearing").Length - before, 20, 40);
	}

	[Fact]
	public void ASolidContactOrTheCentrePushesTheTopBackThenItsSpeedComesBack()
	{
		GameObject player = Arena();
		Movement move = player.GetComponent<Movement>(), bot = Beside(player, "BotA", 1.95f, 0).GetComponent<Movement>();
		Do("stick 1 0", "frames 13");
		Assert.False(move.reducePosition);
		// BotA sits 1.95 units to the right. After 13 frames of driving into it, the push-back is
		// over and the player is left of -85, behind its start at -80.
		Assert.True(player.transform.position.x < -85);
		Do("stick 0 1", "frames 60");
		Assert.Equal(move.speedHolder, move.speed);
		Assert.False(bot.reducePosition);
		Assert.Empty(Engine.errors);

		// A bot that runs into the resting player is pushed back against its own direction.
		foreach (string other in new[] { "BotA", "BotC" })
			Object.Destroy(Find(other));
		Movement botB = Beside(player, "BotB", -4, 0).GetComponent<Movement>();
		Do("stick 0 0");
		FramesWhile(() => !botB.reducePosition, 60);
		float contact = botB.transform.position.x;
		Do("frames 5");
		// BotB comes from the left. Five frames after its push-back begins, its xForce is negative
		// and it is left of where the contact began.
		Assert.True(botB.xForce < 0);
		Assert.True(botB.transform.position.x < contact);

		// The centre pushes a bot back the way it came, and the player too, whatever the signs of
		// the stick.
		foreach (GameObject bearing in Tagged("Bearing"))
			Object.Destroy(bearing);
		botB.transform.position = new Vector3(0, -5.5f, 0);
		Do("frames 1");
		FramesWhile(() => !botB.reducePosition, 60);
		FramesWhile(() => botB.reducePosition, 120);
		Assert.InRange(botB.transform.position.y, -8, -7);
		Object.Destroy(botB.gameObject);
		// Each start is 5 units from the origin, with a unit stick pointing straight at it and a
		// different sign pattern each time. Each time the player ends 7 to 8 units from the origin
		// and 2 to 3 units back from its start.
		foreach ((Vector3 start, string stick) in new[] { (new Vector3(3, 4, 0), "stick -0.6 -0.8"), (new Vector3(-3, -4, 0), "stick 0.6 0.8"), (new Vector3(0, -5, 0), "stick 0 1") })
		{
			player.transform.position = start;
			Do("stick 0 0", "frames 30", stick, "frames 5");
			Assert.True(move.reducePosition);
			FramesWhile(() => move.reducePosition, 60);
			Assert.InRange(Vector2.Distance(player.transform.position, new Vector2(0, 0)), 7, 8);
			Assert.InRange(Vector2.Distance(player.transform.position, start), 2, 3);
		}
	}

	[Fact]
	public void TheLeaderboardButtonPlaysItsPressAndOpensAndClosesTheBoardInTurn()
	{
		// Each release toggles DropMenu between OpenLeaderboard and CloseLeaderBoard, while the
		// button's Animator shows the press and release states.
		Do("load HealthArena", "click LeaderboardDown");
		Assert.Equal("OnButtonClick", Find("LeaderboardButton").GetComponent<Animator>().state);
		Do("click LeaderboardRelease");
		Assert.Equal("OnButtonRelease", Find("LeaderboardButton").GetComponent<Animator>().state);
		Assert.Equal("OpenLeaderboard", Find("DropMenu").GetComponent<Animator>().state);
		Do("click LeaderboardRelease");
		Assert.Equal("CloseLeaderBoard", Find("DropMenu").GetComponent<Animator>().state);
	}
}
