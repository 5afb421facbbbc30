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
}
