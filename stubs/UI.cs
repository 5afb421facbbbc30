// Stand-in for Unity's UI and scene modules (UnityEngine.UI Text, Image, InputField;
// UnityEngine.SceneManagement SceneManager): values that the host shows, scenes from its list.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Destroys every object of the scene and builds the named one from the host's list.
		public static void LoadScene(string sceneName) => Engine.Load(sceneName);
	}
}
