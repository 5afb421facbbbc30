// The start: a console host that does the engine's part (../shared/design.md). It starts in the
// scene named by its argument (default MainMenu) and reads one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
	public static int Main(string[] args)
	{
		Input.mousePosition = new Vector3(Camera.ScreenWidth / 2, Camera.ScreenHeight / 2, 0);
		Console.Write(Run("load " + (args.Length > 0 ? args[0] : "MainMenu")));
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.Write(Run(line));
		Console.Write(Run("quit"));
		return 0;
	}

	// Runs one command and returns what it prints.
	public static string Run(string line)
	{
		Scenes.Register();
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return "";
		string rest = line.Trim().Substring(words[0].Length).Trim();
		try
		{
			switch (words[0])
			{
				case "load":
					Engine.Load(rest);
					return "scene " + rest + "\n";
				case "type":
					InputField field = Engine.Live().Select(o => o.GetComponent<InputField>()).FirstOrDefault(f => f != null);
					if (field == null)
						return "no input field in this scene\n";
					field.text = rest;
					return "";
				case "click":
					if (words.Length < 2 || !Scenes.buttons.TryGetValue(words[1], out Action<int> press))
						return "unknown button " + rest + "\n";
					press(words.Length > 2 ? int.Parse(words[2], CultureInfo.InvariantCulture) : 0);
					return "";
				case "stick":
					CrossPlatformInputManager.SetAxis("Horizontal", Mathf.Clamp(Number(words[1]), -1, 1));
					CrossPlatformInputManager.SetAxis("Vertical", Mathf.Clamp(Number(words[2]), -1, 1));
					return "";
				case "mouse":
					Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
					return "";
				case "frames":
					for (int i = int.Parse(words[1], CultureInfo.InvariantCulture); i > 0; i--)
						Engine.Frame();
					return "";
				case "show":
					return Show();
				case "quit":
					Engine.Quit();
					return "";
				default:
					return "unknown command " + words[0] + "\n";
			}
		}
		catch (Exception exception)
		{
			return exception.GetType().Name + ": " + exception.Message + "\n";
		}
	}

	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	// The scene as a player sees it, one thing a line.
	static string Show()
	{
		var text = new StringBuilder();
		foreach (GameObject gameObject in Engine.Live())
		{
			if (gameObject.GetComponent<Text>() != null)
				text.AppendLine(gameObject.name + ": " + gameObject.GetComponent<Text>().text);
			if (gameObject.GetComponent<Image>() != null)
				text.AppendLine(gameObject.name + " fill " + gameObject.GetComponent<Image>().fillAmount.ToString("F2", CultureInfo.InvariantCulture));
			if (gameObject.GetComponent<Animator>() != null)
				text.AppendLine(gameObject.name + " state " + gameObject.GetComponent<Animator>().state);
		}
		text.AppendLine("panels open: " + string.Join(", ", Scenes.panels.Where(p => p != null && p.activeInHierarchy).Select(p => p.name)));
		GameObject player = Scenes.player;
		if (player != null)
		{
			SpriteRenderer sprite = player.transform.Hierarchy().Select(t => t.GetComponent<SpriteRenderer>()).FirstOrDefault(s => s != null && s.gameObject.activeInHierarchy);
			text.AppendLine("player " + (player.activeInHierarchy ? "at " + player.transform.position + " scale " + Scenes.playerScale.localScale.x.ToString("F2", CultureInfo.InvariantCulture) + (sprite != null ? " sprite " + sprite.sprite.name : "") : "inactive"));
		}
		text.AppendLine("tags: " + string.Join(", ", Engine.Live().Where(o => o.tag != "Untagged").GroupBy(o => o.tag).OrderBy(g => g.Key).Select(g => g.Key + " " + g.Count())));
		text.AppendLine("saved: " + string.Join(", ", PlayerPrefs.values.OrderBy(p => p.Key).Select(p => p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		text.AppendLine("buttons: " + string.Join(", ", Scenes.buttons.Keys));
		return text.ToString();
	}
}
