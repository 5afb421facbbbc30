using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with nothing saved, the stick at rest, the mouse at the screen's centre and the
// same random numbers, and drives the host's scenes with the host's commands.
public abstract class Game
{
	protected Game()
	{
		PlayerPrefs.DeleteAll();
		CrossPlatformInputManager.SetAxis("Horizontal", 0);
		CrossPlatformInputManager.SetAxis("Vertical", 0);
		Input.mousePosition = new Vector3(400, 300, 0);
		Time.timeScale = 1;
		Random.source = new System.Random(7);
		Engine.errors.Clear();
	}

	protected static string Do(params string[] commands) => string.Concat(commands.Select(Program.Run));

	// Runs one frame at a time while the condition holds, for at most the given frames.
	protected static void FramesWhile(System.Func<bool> condition, int most)
	{
		for (int frame = 0; frame < most && condition(); frame++)
			Do("frames 1");
	}

	protected static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

	protected static bool Open(string name) => Find(name).activeSelf;

	protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;

	protected static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
}
