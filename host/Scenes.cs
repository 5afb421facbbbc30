// The scenes that a Unity scene file would hold, built in code from the game's scripts: their
// objects, components and inspector values. Art is a blank placeholder. Numbers are the host's.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	// What the scene wires to its buttons, the panels that show lists, and the player's object.
	internal static readonly Dictionary<string, Action<int>> buttons = new Dictionary<string, Action<int>>();
	internal static readonly List<GameObject> panels = new List<GameObject>();
	internal static GameObject player;
	internal static Transform playerScale;

	// The build settings: the scenes that SceneManager.LoadScene can load.
	internal static void Register()
	{
		if (Engine.scenes.Count > 0)
			return;
		Engine.scenes["MainMenu"] = MainMenu;
		Engine.scenes["MySpinner.io18"] = RpmArena;
		Engine.scenes["HealthArena"] = HealthArena;
		Engine.scenes["GameplayScene"] = GameplayScene;
	}

	static void Reset()
	{
		buttons.Clear();
		panels.Clear();
		player = null;
		playerScale = null;
	}

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
	{
		var gameObject = new GameObject(name) { tag = tag };
		gameObject.transform.parent = parent;
		gameObject.transform.localPosition = new Vector3(x, y, 0);
		gameObject.SetActive(active);
		return gameObject;
	}

	static Text Label(string name, Transform parent = null, string text = "")
	{
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static GameObject Panel(string name, Transform parent = null, bool active = false)
	{
		GameObject panel = Make(name, parent, active: active);
		panels.Add(panel);
		return panel;
	}

	// The menu: UIManager, the store's manager and the ad timer on one object, the store's tabs
	// and its item buttons (spinners 0 to 3, backgrounds 0 to 2; item 0 is free).
	static void MainMenu()
	{
		Reset();
		Text coins = Label("Coins");
		GameObject nameInput = Make("NameInput");
		nameInput.AddComponent<InputField>();
		GameObject spinnersMenu = Panel("SpinnersMenu"), backgroundsMenu = Panel("BackgroundsMenu");
		GameObject common = Panel("CommonTab", spinnersMenu.transform, true), rare = Panel("RareTab", spinnersMenu.transform), epic = Panel("EpicTab", spinnersMenu.transform);

		GameObject manager = Make("Manager");
		UIManager ui = manager.AddComponent<UIManager>();
		ui.isMainMenu = true;
		ui.spinnersMenu = spinnersMenu;
		ui.BackgroundsMenu = backgroundsMenu;
		ui.Settings = Panel("Settings");
		ui.textInput = nameInput;
		ui.coisnText = coins;
		Store store = manager.AddComponent<Store>();
		store.isManager = true;
		store.coinsText = coins;
		store.priceText = Label("StorePrice", manager.transform);
		store.commonMenu = common;
		store.rareMenu = rare;
		store.epicsMenu = epic;
		store.backgroundsMenu = backgroundsMenu;
		YieldLoad ads = manager.AddComponent<YieldLoad>();
		ads.moreCoinsButton = Panel("MoreCoinsButton");
		ads.mainMenuCanvas = true;

		Transform[] spinnerTabs = { common.transform, common.transform, rare.transform, epic.transform };
		int[] spinnerPrices = { 0, 100, 250, 400 }, backgroundPrices = { 0, 150, 300 };
		for (int id = 0; id < 4; id++)
			StoreItem("Spinner" + id, spinnerTabs[id], id, spinnerPrices[id], manager, coins).levelToReach = id == 3 ? 5 : 0;
		ui.togglesBackground = new GameObject[3];
		for (int id = 0; id < 3; id++)
		{
			Store item = StoreItem("Background" + id, backgroundsMenu.transform, id, backgroundPrices[id], manager, coins);
			item.isBackgroundButton = true;
			ui.togglesBackground[id] = item.gameObject;
		}

		buttons["Play"] = n => ui.Play();
		buttons["Spinners"] = n => ui.OpenSpinnersMenu();
		buttons["Backgrounds"] = n => ui.OpenBackgroundsMenu();
		buttons["Close"] = n => ui.CloseMenu();
		buttons["Common"] = n => store.OpenCommonSpinnersMenu();
		buttons["Rare"] = n => store.OpenRareSpinnersMenu();
		buttons["Epic"] = n => store.OpenEpicSpinnersMenu();
		buttons["BackgroundsTab"] = n => store.OpenBackgroundsMenu();
		buttons["SelectBackground"] = n => ui.SelectBackground(n);
		buttons["Rate"] = n => ui.Rate();
		buttons["WatchAd"] = n => ads.ShowAd(n);
		buttons["MoreCoins"] = n => ads.ShowAd(3);
	}

	// A store button: its price, its locked / buy / selected / to-select states, pressed to buy or select.
	static Store StoreItem(string name, Transform tab, int id, int price, GameObject manager, Text coins)
	{
		Store item = Make(name, tab).AddComponent<Store>();
		item.id = id;
		item.price = price;
		item.manager = manager;
		item.coinsText = coins;
		item.priceText = Label(name + "Price", item.transform);
		item.locked = Panel(name + "Locked", item.transform);
		item.buy = Panel(name + "Buy", item.transform);
		item.selected = Panel(name + "Selected", item.transform);
		item.toSelect = Panel(name + "ToSelect", item.transform);
		buttons[name] = n => item.Buy();
		return item;
	}

	static Sprite[] Sprites(string name) => new[] { new Sprite(name + "0"), new Sprite(name + "1"), new Sprite(name + "2"), new Sprite(name + "3") };

	// A top: a root with a body; under it the spinner, a solid circle, with a sprite holder for each
	// spinner and three side triggers tagged "Sides" at its rim. The caller adds the scripts.
	static GameObject Top(string name, string tag, Sprite[] normal, bool firstHolderShown, out GameObject spinner, out GameObject[] holders, out Transform[] sides)
	{
		GameObject top = Make(name, tag: tag);
		top.AddComponent<Rigidbody2D>();
		spinner = Make(name + "Spinner", top.transform);
		spinner.AddComponent<CircleCollider2D>().radius = 1;
		holders = new GameObject[normal.Length];
		for (int i = 0; i < holders.Length; i++)
		{
			holders[i] = Make(name + "Holder" + i, spinner.transform, active: firstHolderShown && i == 0);
			holders[i].AddComponent<SpriteRenderer>().sprite = normal[i];
		}
		sides = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			double angle = Math.PI / 2 + i * 2 * Math.PI / 3;
			sides[i] = Trigger(name + "Side" + i, spinner.transform, (float)(1.5 * Math.Cos(angle)), (float)(1.5 * Math.Sin(angle)), "Sides", 0.3f).transform;
		}
		return top;
	}

	static CircleCollider2D Trigger(string name, Transform parent, float x, float y, string tag, float radius)
	{
		CircleCollider2D circle = Make(name, parent, x, y, tag).AddComponent<CircleCollider2D>();
		circle.radius = radius;
		circle.isTrigger = true;
		return circle;
	}

	// A bot's brain: a trigger circle with its own body under the spinner.
	static T Brain<T>(GameObject spinner) where T : Component, new()
	{
		GameObject brain = Trigger(spinner.transform.parent.name + "Brain", spinner.transform, 0, 0, "Untagged", 1).gameObject;
		brain.AddComponent<Rigidbody2D>();
		return brain.AddComponent<T>();
	}

	// A bearing prefab: a small trigger tagged "Bearing" that flies where it is sent.
	static GameObject Bearing()
	{
		GameObject bearing = Trigger("Bearing", null, 0, 0, "Bearing", 0.3f).gameObject;
		bearing.AddComponent<BearingExp>();
		return Engine.Asset(bearing);
	}

	// Scatters from spawnMin to spawnLimit - 1 bearings in the square of half side "half".
	static void Spawner(GameObject bearing, float half, int spawnMin, int spawnLimit)
	{
		BearingSpawner spawner = Make("BearingSpawner").AddComponent<BearingSpawner>();
		spawner.bearing = bearing;
		spawner.squareTopRighttPos = new Vector3(half, half, 0);
		spawner.spawnMin = spawnMin;
		spawner.spawnLimit = spawnLimit;
	}

	static Camera FollowingCamera(GameObject target, float size, float bound)
	{
		GameObject camera = Make("Main Camera", tag: "MainCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		Camera view = camera.AddComponent<Camera>();
		view.orthographicSize = size;
		CamMovement follow = camera.AddComponent<CamMovement>();
		follow.player = target;
		follow.MIN_X = follow.MIN_Y = -bound;
		follow.MAX_X = follow.MAX_Y = bound;
		return view;
	}

	static SpinMovement RpmTop(string name, bool isPlayer, Sprite[] normal, Sprite[] spinning, GameObject bearing, out Stats stats, out GameObject spinner)
	{
		GameObject top = Top(name, "Player", normal, !isPlayer, out spinner, out GameObject[] holders, out Transform[] sides);
		SpinMovement move = top.AddComponent<SpinMovement>();
		move.isPlayer = isPlayer;
		move.spinner = spinner;
		move.spriteHolder = holders;
		move.normal = normal;
		move.spinning = spinning;
		move.speed = isPlayer ? 0.5f : 0.3f;
		move.speedBoostValue = 2.5f;
		move.rotationSpeed = 10;
		move.speedIncrease = 50;
		stats = top.AddComponent<Stats>();
		stats.isPlayer = isPlayer;
		stats.name = name;
		stats.rpmText = Label(name + "RPM", top.transform);
		stats.bearing = bearing;
		stats.triSidesPos = sides;
		return move;
	}

	// The RPM arena that Play loads: the player's top, bots from a prefab with the AI brain,
	// bearings, the leaderboard, the following camera and the in-game menu.
	static void RpmArena()
	{
		Reset();
		Sprite[] normal = Sprites("Normal"), spinning = Sprites("Spinning");
		GameObject background = Make("Background");
		background.AddComponent<Renderer>();
		GameObject bearing = Bearing(), finished = Panel("GameFinished");

		SpinMovement move = RpmTop("Player", true, normal, spinning, bearing, out Stats stats, out GameObject spinner);
		player = move.gameObject;
		playerScale = spinner.transform;
		move.backgroundObj = background;
		move.backgrounds = new[] { new Material("Background0"), new Material("Background1"), new Material("Background2") };
		move.currentScoreText = Label("Score", text: "Score:     0");
		move.spinnersTakenText = Label("Kills", text: "0");
		move.cam = FollowingCamera(player, 10, 80);
		stats.gameFinishedMessage = finished;
		stats.joystickControls = Make("Joystick");
		stats.rmpText2 = Label("RPM");

		SpinMovement bot = RpmTop("Bot", false, normal, spinning, bearing, out _, out GameObject botSpinner);
		AI brain = Brain<AI>(botSpinner);
		brain.fullPlayer = bot.gameObject;
		brain.expandRadius = new float[] { 8, 16, 32 };
		brain.speed = new float[] { 0.3f };
		Engine.Asset(bot.gameObject);

		Spawner(bearing, 60, 40, 60);

		Leaderboards board = Make("Leaderboards").AddComponent<Leaderboards>();
		board.minimunPlayers = 4;
		board.maxPlayers = 7;
		board.squareTopRighttPos = new Vector3(60, 60, 0);
		board.startingRPM = new float[] { 150, 300, 450, 600 };
		board.mainPlayer = player;
		board.aiPlayerPrefab = bot.gameObject;
		board.namesList.AddRange(new[] { "Blade", "Comet", "Dynamo", "Echo", "Flash", "Gyro", "Halo" });
		board.topPlayers = new Text[5];
		for (int i = 0; i < 5; i++)
			board.topPlayers[i] = Label("Top" + (i + 1));
		board.yourPlayer = Label("You");
		board.scoreCompared = Label("Rank");

		GameObject manager = Make("Manager");
		UIManager ui = manager.AddComponent<UIManager>();
		YieldLoad ads = manager.AddComponent<YieldLoad>();
		ads.Player = player;
		ads.gameFinishedMessage = finished;
		ads.moreCoinsButton = Panel("MoreCoinsButton");

		buttons["Dash"] = n => move.Dash();
		buttons["SpeedUp"] = n => move.SpeedUp();
		buttons["ExtraSpin"] = n => move.ActivateExtraSpin();
		buttons["Continue"] = n => ads.ShowAd(2);
		buttons["MainMenu"] = n => ui.MainMenu();
		buttons["Restart"] = n => ui.Restart();
	}

	static Movement HealthTop(string name, bool isPlayer, float x, float y, Sprite[] normal, Sprite[] spinning, GameObject bearing, GameObject sparks)
	{
		GameObject top = Top(name, "Untagged", normal, !isPlayer, out GameObject spinner, out GameObject[] holders, out Transform[] sides);
		top.transform.position = new Vector3(x, y, 0);
		Movement move = top.AddComponent<Movement>();
		move.isPlayer = isPlayer;
		move.spinner = spinner;
		move.spriteHolder = holders;
		move.normal = normal;
		move.spinning = spinning;
		move.sparksEffect = sparks;
		move.speed = isPlayer ? 0.5f : 0.3f;
		move.rotationSpeed = 10;
		move.camIncrease = 0.5f;
		Customization health = top.AddComponent<Customization>();
		health.damage = 20;
		health.sizeIncrease = 0.05f;
		health.maxHealth = health.currentHealth = 100;
		health.healthUI = Make(name + "Health", top.transform);
		health.healthUI.AddComponent<UnityEngine.UI.Image>();
		health.bearing = bearing;
		health.triSidesPos = sides;
		health.dualSidesPos = new[] { sides[0], sides[1] };
		if (!isPlayer)
		{
			Bots brain = Brain<Bots>(spinner);
			brain.fullPlayer = top;
			brain.expandRadius = new float[] { 4, 8, 16, 32, 64 };
			brain.speed = new float[] { 0.3f };
		}
		return move;
	}

	// The health-bar arena: the player's top and three bots with health bars, bearings, sparks, the
	// centre that pushes tops back, the following camera and the leaderboard button.
	static void HealthArena()
	{
		Reset();
		Sprite[] normal = Sprites("Normal"), spinning = Sprites("Spinning");
		GameObject bearing = Bearing();
		GameObject sparks = Engine.Asset(Make("Sparks"));
		sparks.AddComponent<EffectRemoval>();
		Trigger("Center", null, 0, 0, "Center", 2);

		Movement move = HealthTop("Player", true, 0, -20, normal, spinning, bearing, sparks);
		player = move.gameObject;
		playerScale = move.spinner.transform;
		move.cam = FollowingCamera(player, 10, 40);
		HealthTop("BotA", false, -25, 15, normal, spinning, bearing, sparks);
		HealthTop("BotB", false, 25, 15, normal, spinning, bearing, sparks);
		HealthTop("BotC", false, 0, 30, normal, spinning, bearing, sparks);

		Spawner(bearing, 30, 20, 30);

		Customization health = player.GetComponent<Customization>();
		health.leaderboardButton = Make("LeaderboardButton").AddComponent<Animator>();
		health.dropMenu = Make("DropMenu").AddComponent<Animator>();

		buttons["Dash"] = n => move.Dash();
		buttons["ExtraSpin"] = n => move.ActivateExtraSpin();
		buttons["LeaderboardDown"] = n => health.uiLeaderboardsAnimClickDown();
		buttons["LeaderboardRelease"] = n => health.uiLeaderboardsAnimClickRelease();
	}

	// A piece of the older arena: a trigger circle with a body, tagged "Players".
	static GameObject Piece(string name)
	{
		GameObject piece = Trigger(name, null, 0, 0, "Players", 0.5f).gameObject;
		piece.AddComponent<Rigidbody2D>();
		return piece;
	}

	// The older arena: the mouse steers the player's piece, food appears, enemies walk waypoints,
	// and the bigger piece eats the smaller.
	static void GameplayScene()
	{
		Reset();
		player = Piece("Player");
		playerScale = player.transform;
		Move move = player.AddComponent<Move>();
		move.speed = 5;
		move.MIN_X = move.MIN_Y = -30;
		move.MAX_X = move.MAX_Y = 30;
		CollideWith eating = player.AddComponent<CollideWith>();
		eating.moveScript = move;
		eating.mainCamera = FollowingCamera(player, 10, 30).gameObject;
		eating.speedIncrease = 0.5f;
		eating.sizeIncrease = 0.1f;

		Food food = Make("Food").AddComponent<Food>();
		food.foodObj = new GameObject[2];
		for (int i = 0; i < 2; i++)
			food.foodObj[i] = Engine.Asset(Trigger("Circle" + i, null, 0, 0, "Circle", 0.2f).gameObject);
		food.collideScript = eating;
		food.spawnSpeed = 0.5f;
		food.MIN_X = food.MIN_Y = -20;
		food.MAX_X = food.MAX_Y = 20;

		var waypoints = new Transform[6];
		for (int i = 0; i < 6; i++)
			waypoints[i] = Make("Waypoint" + i, null, 15 * (float)Math.Cos(i * Math.PI / 3), 15 * (float)Math.Sin(i * Math.PI / 3)).transform;
		CharacterSpawn spawn = Make("CharacterSpawn").AddComponent<CharacterSpawn>();
		spawn.characterEnemies = new GameObject[8];
		spawn.spawnPos = new Transform[8];
		for (int i = 0; i < 8; i++)
		{
			spawn.spawnPos[i] = Make("Spawn" + i, null, 18 * (float)Math.Cos(i * Math.PI / 4), 18 * (float)Math.Sin(i * Math.PI / 4)).transform;
			GameObject enemy = Piece("Enemy" + i);
			Enemy eater = enemy.AddComponent<Enemy>();
			eater.speedIncrease = 0.5f;
			eater.sizeIncrease = 0.1f;
			PathFollower walk = enemy.AddComponent<PathFollower>();
			walk.path = new Transform[4];
			walk.allPaths = waypoints;
			walk.speed = 3;
			walk.reachDist = 0.5f;
			spawn.characterEnemies[i] = Engine.Asset(enemy);
		}

		Leaderboard board = Make("Leaderboard").AddComponent<Leaderboard>();
		board.leaderboardChart = new Text[5];
		for (int i = 0; i < 5; i++)
			board.leaderboardChart[i] = Label("Board" + (i + 1));
		board.players = new[] { "Orbit", "Pebble", "Nova", "Mochi", "Zed" };
		board.players2 = new[] { "Rex", "Luna", "Bolt", "Kiwi", "Ash" };
		board.players3 = new[] { "Tiny", "Mega", "Puck", "Dot", "Quark" };
		board.players4 = new[] { "Pip", "Bubbles", "Max", "Ivy", "Nemo" };
		board.players5 = new[] { "Blob", "Chomp", "Sky", "Finn", "Uno" };

		Replay replay = Make("Replay").AddComponent<Replay>();
		PlayAd ads = Make("PlayAd").AddComponent<PlayAd>();
		ads.videoCompleted = Panel("VideoCompleted");
		ads.continueMessage = Panel("ContinueMessage", active: true);
		ads.player = player;
		Make("DeletePrefabs").AddComponent<DeletePrefabs>();

		buttons["Replay"] = n => replay.ButtonClick();
		buttons["Ad"] = n => ads.ShowAd(n);
	}
}
