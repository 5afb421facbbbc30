// Stand-in for the engine services that the game's scripts call (UnityEngine.PlayerPrefs, Time,
// Input, Application, Debug, Gizmos, Camera, Renderer, SpriteRenderer, Animator, Sprite,
// Material): typed saved values in PlayerPrefs.txt, an 800 x 600 screen, no drawing.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> saved;

		// Read from the file on first use; a line is: key, type, value, split by tabs.
		internal static Dictionary<string, object> values
		{
			get
			{
				if (saved == null)
				{
					saved = new Dictionary<string, object>();
					if (File.Exists(FileName))
						foreach (string[] line in File.ReadAllLines(FileName).Select(l => l.Split('\t')).Where(l => l.Length == 3))
							saved[line[0]] = line[1] == "int" ? int.Parse(line[2], CultureInfo.InvariantCulture)
								: line[1] == "float" ? float.Parse(line[2], CultureInfo.InvariantCulture) : (object)line[2];
				}
				return saved;
			}
		}

		static T Get<T>(string key, T fallback) => values.TryGetValue(key, out object value) && value is T typed ? typed : fallback;

		public static int GetInt(string key) => Get(key, 0);
		public static float GetFloat(string key) => Get(key, 0f);
		public static string GetString(string key) => Get(key, "");
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static void DeleteAll() => values.Clear();

		public static void Save() => File.WriteAllLines(FileName, values.Select(pair =>
			pair.Key + "\t" + (pair.Value is int ? "int" : pair.Value is float ? "float" : "string") + "\t" + System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
	}

	public static class Application
	{
		// No browser here: the address is printed.
		public static void OpenURL(string url) => System.Console.WriteLine("OpenURL " + url);

		public static void LoadLevel(string name) => Engine.Load(name);
	}

	public static class Debug
	{
		public static void Log(object message) => System.Console.WriteLine(message);
	}

	public static class Gizmos
	{
		// Editor drawing: nothing to draw here.
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public class Camera : Behaviour
	{
		internal const float ScreenWidth = 800, ScreenHeight = 600;

		public float orthographicSize = 5;

		public static Camera main => Engine.Live().Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 centre = transform.position;
			// Maps the fixed 800 x 600 screen onto a box of orthographicSize half-height around
			// the camera, so (400, 300) gives the camera's own x and y; unlike Unity, it ignores
			// the camera's rotation and the real screen size.
			return new Vector3(centre.x + (position.x / ScreenWidth * 2 - 1) * orthographicSize * ScreenWidth / ScreenHeight,
				centre.y + (position.y / ScreenHeight * 2 - 1) * orthographicSize, centre.z + position.z);
		}
	}

	// Art is a blank placeholder: a named value.
	public class Sprite : Object
	{
		internal Sprite(string name) { this.name = name; }
	}

	public class Material : Object
	{
		internal Material(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		/// <summary>
		/// A plain field, shared as it stands, unlike Unity, where reading material makes and
		/// returns a copy for this renderer.
		/// </summary>
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Animator : Behaviour
	{
		internal string state = "";

		public void Play(string stateName) => state = stateName;
	}
}
