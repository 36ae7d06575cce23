// A plain stand-in for the Unity engine's player loop, input, level loading and saved settings. The
// host (the example, or a test) registers and loads the level, runs frames on simulated time and
// feeds the player's keys and mouse through Engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		// The length of one frame, which is also one physics step
		public const float Step = 0.02f;
		public static readonly List<Action> Levels = new List<Action> ();
		public static bool QuitRequested { get; internal set; }
		internal static List<GameObject> scene = new List<GameObject> ();
		internal static int frames;
		internal static int pendingLevel = -1;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		private static bool loading;

		public static IEnumerable<GameObject> Objects => scene;

		// Throws the current level away and builds the registered one; every active script wakes
		public static void Load (int level) {
			loading = true;
			scene = new List<GameObject> ();
			Application.loadedLevel = level;
			Levels [level] ();
			loading = false;
			Wake ();
			StartScripts ();
		}

		// Awake runs once for each script, the first time its object is active
		internal static void Wake () {
			if (loading)
				return;
			foreach (MonoBehaviour script in Scripts ())
				if (!script.awake && script.gameObject.activeInHierarchy) {
					script.awake = true;
					Send (script, "Awake");
				}
		}

		// One frame: a physics step, Update, then the coroutines that are due. A level asked for during
		// the frame is loaded at its end.
		public static void Frame () {
			frames++;
			Each (script => { if (script.started) Send (script, "FixedUpdate"); });
			Each (script => { if (script.started) Send (script, "Update"); });
			Each (script => script.ResumeCoroutines ());
			keys.Clear ();
			if (pendingLevel >= 0) {
				int level = pendingLevel;
				pendingLevel = -1;
				Load (level);
			}
			StartScripts ();
		}

		// Start runs once for each active script before its first Update: at load, and at the end of
		// the frame its object became active in, so that the player's input between frames finds it
		// started, as input in the engine comes after Start.
		private static void StartScripts () {
			Each (script => {
				if (!script.started) {
					script.started = true;
					Send (script, "Start");
				}
			});
		}

		// The key is down during the next frame
		public static void Key (KeyCode key) => keys.Add (key);

		// The mouse reaches an active object only through an enabled 2D collider on it
		public static bool MouseDown (GameObject target) => Mouse (target, "OnMouseDown");

		public static bool MouseUp (GameObject target) => Mouse (target, "OnMouseUp", "OnMouseUpAsButton");

		private static bool Mouse (GameObject target, params string[] messages) {
			if (!target.activeInHierarchy || !target.components.OfType<Collider2D> ().Any (collider => collider.enabled))
				return false;
			foreach (string message in messages)
				foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour> ().ToList ())
					Send (script, message);
			return true;
		}

		private static List<MonoBehaviour> Scripts () => scene.SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToList ();

		private static void Each (Action<MonoBehaviour> action) {
			foreach (MonoBehaviour script in Scripts ())
				if (script.enabled && script.gameObject.activeInHierarchy)
					action (script);
		}

		private static void Send (MonoBehaviour script, string message) {
			MethodInfo method = script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			method?.Invoke (script, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public static class Time {
		public static float time => Engine.frames * Engine.Step;
	}

	public enum KeyCode { Delete, E, Escape }

	public static class Input {
		public static bool GetKeyDown (KeyCode key) => Engine.keys.Contains (key);
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		// Loaded at the end of the current frame
		public static void LoadLevel (int level) => Engine.pendingLevel = level;

		// The host ends the program when it sees this
		public static void Quit () => Engine.QuitRequested = true;
	}

	// Kept in memory across level loads; Save writes them to a file in the working folder, which the
	// next start reads.
	public static class PlayerPrefs {
		private const string FileName = "PlayerPrefs.txt";
		private static readonly Dictionary<string, int> values = File.Exists (FileName)
			? File.ReadAllLines (FileName).Select (line => line.Split ('=')).ToDictionary (pair => pair [0], pair => int.Parse (pair [1]))
			: new Dictionary<string, int> ();

		public static int GetInt (string key) => values.TryGetValue (key, out int value) ? value : 0;

		public static void SetInt (string key, int value) => values [key] = value;

		public static void DeleteKey (string key) => values.Remove (key);

		public static void Save () => File.WriteAllLines (FileName, values.Select (pair => pair.Key + "=" + pair.Value));
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}
}
