// The scenes that a Unity scene file would hold, built in code from the game's scripts: their
// objects, components and inspector values. Art is a blank placeholder. Numbers are the host's.
using System;
using System.Collections.Generic;
using UnityEngine;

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
	}
}
