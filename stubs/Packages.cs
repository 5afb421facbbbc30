// Stand-in for the two outside packages that the scripts use: the ad service
// (UnityEngine.Advertisements; no ads here, an ad is always ready and plays at once) and the
// joystick (UnityStandardAssets.CrossPlatformInput; the host sets the axes).
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// What the next ad ends with; only a test sets it to Skipped or Failed.
		internal static ShowResult nextResult = ShowResult.Finished;

		public static void Initialize(string gameId) { }

		public static bool IsReady() => true;

		public static void Show(string zoneId, ShowOptions options)
		{
			ShowResult result = nextResult;
			nextResult = ShowResult.Finished;
			options.resultCallback?.Invoke(result);
		}
	}
}

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;

		internal static void SetAxis(string name, float value) => axes[name] = value;
	}
}
