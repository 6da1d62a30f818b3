// Stand-in for the rest of UnityEngine that src/ calls (Vector3, assets, Debug, Application, Time, PlayerPrefs,
// AudioSource, WWW, WaitForSeconds) and for the engine's player loop, which the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
	}

	public class Font : Object {
	}

	public class AudioClip : Object {
	}

	public class GUIText : Component {
		public string text = "";
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}

		public static void LogError (object message) {
			Console.WriteLine("Error: " + message);
		}
	}

	// There is no sound device: a clip played is logged.
	public static class AudioSource {
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			Debug.Log("PlayClipAtPoint " + clip);
		}
	}

	// Loading a level and quitting are logged, and each ends the run of the scene.
	public static class Application {
		public static int loadedLevel;

		public static void LoadLevel (int index) {
			Debug.Log("LoadLevel " + index);
			loadedLevel = index;
			PlayerLoop.ended = true;
		}

		public static void Quit () {
			Debug.Log("Quit");
			PlayerLoop.ended = true;
		}
	}

	public static class Time {
		public static float timeScale = 1;
	}

	// Kept in a file between runs, as Unity keeps them between launches.
	public static class PlayerPrefs {
		public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "PlayerPrefs.txt");

		public static float GetFloat (string key) {
			float value;
			return Read().TryGetValue(key, out value) ? value : 0;
		}

		public static void SetFloat (string key, float value) {
			Dictionary<string, float> prefs = Read();
			prefs[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllLines(path, prefs.Select(pref => pref.Key + "=" + pref.Value.ToString(CultureInfo.InvariantCulture)));
		}

		static Dictionary<string, float> Read () {
			Dictionary<string, float> prefs = new Dictionary<string, float>();
			if (!File.Exists(path)) return prefs;
			foreach (string line in File.ReadAllLines(path)) {
				string[] pair = line.Split('=', 2);
				prefs[pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
			}
			return prefs;
		}
	}

	// A real HTTP GET, done when made; text is "" when the request fails.
	public class WWW {
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
		public string text = "";

		public WWW (string url) {
			try {
				text = client.GetStringAsync(url).Result;
			} catch (Exception) {
			}
		}
	}

	public class WaitForSeconds {
		internal readonly double until;

		public WaitForSeconds (float seconds) {
			until = PlayerLoop.time + seconds;
		}
	}

	// The engine's frame loop, for the host: Start once before a script's first Update, then Update, coroutines
	// and OnGUI for each script on an active GameObject. Game time moves 1/60 s times Time.timeScale a frame.
	public static class PlayerLoop {
		public static readonly List<(string what, Rect rect, string text)> screen = new List<(string, Rect, string)>();
		public static string pressed;
		public static bool ended;
		internal static double time;
		static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

		public static void Reset () {
			GameObject.all.Clear();
			coroutines.Clear();
			screen.Clear();
			pressed = null;
			ended = false;
			time = 0;
			Time.timeScale = 1;
			GUI.skin = null;
			Application.loadedLevel = 0;
		}

		public static void Run (int frames) {
			for (int frame = 0; frame < frames && !ended; frame++) {
				Frame();
			}
		}

		public static void Frame () {
			time += Time.timeScale / 60.0;
			foreach (MonoBehaviour script in Scripts()) {
				if (!script.started) {
					script.started = true;
					script.Call("Start");
				}
				script.Call("Update");
			}
			foreach (IEnumerator routine in coroutines.ToArray()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				if (wait != null && time < wait.until) continue;
				if (!routine.MoveNext()) coroutines.Remove(routine);
			}
			screen.Clear();
			foreach (MonoBehaviour script in Scripts()) {
				script.Call("OnGUI");
			}
			pressed = null;
		}

		// A coroutine yields null, a WaitForSeconds or a WWW (done when made): each resumes in a later frame.
		internal static void Start (IEnumerator routine) {
			if (routine.MoveNext()) coroutines.Add(routine);
		}

		static List<MonoBehaviour> Scripts () {
			return GameObject.all.Where(gameObject => gameObject.active).SelectMany(gameObject => gameObject.Scripts()).ToList();
		}
	}
}
