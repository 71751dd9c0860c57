// Stand-in for the engine's static services (UnityEngine): time, screen, saved preferences,
// input, application, URL escaping and the social platform front, as the scripts in src/ call them.
using System;
using System.Collections.Generic;
using System.Net;

namespace UnityEngine {

	public static class Time {

		public static float timeScale = 1;

		/// <summary>
		/// deltaTime is the fixed Engine.step times timeScale in this stub, where Unity measures
		/// the real time of each frame.
		/// </summary>
		public static float deltaTime { get { return Engine.step * timeScale; } }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

	public static class SleepTimeout {

		public const int NeverSleep = -1;
	}

	public static class Screen {

		// host's part: the host sets the size
		public static int width = 800, height = 480;
		public static int sleepTimeout;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
	}

	public static class PlayerPrefs {

		/// <summary>
		/// Values live only in this dictionary for the process, whereas Unity's PlayerPrefs are
		/// saved to storage and survive a restart.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key){ object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key){ object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : 0; }
		public static string GetString(string key){ object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetInt(string key, int value){ prefs[key] = value; }
		public static void SetFloat(string key, float value){ prefs[key] = value; }
		public static void SetString(string key, string value){ prefs[key] = value; }

		// host's part
		public static void DeleteAll(){ prefs.Clear(); }
	}

	public static class Input {

		static Dictionary<string, float> axes = new Dictionary<string, float>();

		// host's part: the host sets the tilt
		public static Vector3 acceleration;

		public static float GetAxis(string name){ float v; return axes.TryGetValue(name, out v) ? v : 0; }

		// host's part
		public static void SetAxis(string name, float value){ axes[name] = value; }
	}

	public static class Application {

		public static void LoadLevel(string name){ Engine.pendingLevel = name; }

		/// <summary>
		/// Only writes "open" and the URL to the console; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url){ Console.WriteLine("open " + url); }
	}

	public class WWW {

		public static string EscapeURL(string text){ return WebUtility.UrlEncode(text); }
	}

	public interface ILocalUser {

		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string userName { get; }
		string id { get; }
		bool underage { get; }
	}

	public interface ISocialPlatform {

		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievement, double progress, Action<bool> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}

	// each call is handed to the active platform
	public static class Social {

		public static ISocialPlatform Active;

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback){ Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string achievement, double progress, Action<bool> callback){ Active.ReportProgress(achievement, progress, callback); }
		public static void ShowLeaderboardUI(){ Active.ShowLeaderboardUI(); }
		public static void ShowAchievementsUI(){ Active.ShowAchievementsUI(); }
	}
}
