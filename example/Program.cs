// The start: does the host engine's part for the game's level. It loads the level, then reads one
// command a line from standard input, feeds it through the engine and Vuforia stand-ins, runs frames on
// simulated time and prints the level as shown.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {

	// Frames run after a press, release, click, key or camera move: a tenth of a second
	private const int Settle = 5;

	public static void Main () {
		Level.Load ();
		Show ();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine ()) != null) {
			Run (line);
		}
		// The engine writes the saved settings when the program closes
		PlayerPrefs.Save ();
	}

	public static void Run (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.FirstOrDefault (), name = words.Length > 1 ? words [1] : "";
		float number;
		bool isNumber = float.TryParse (name, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		GameObject arCamera = Level.Find ("ARCamera");
		VirtualButtonBehaviour vb = Engine.Objects.Select (go => go.GetComponent<VirtualButtonBehaviour> ()).FirstOrDefault (b => b != null && b.VirtualButtonName == name);
		GameObject target = Level.Find (name);
		KeyCode key;
		if ((command == "press" || command == "release") && vb != null) {
			if (command == "press") {
				vb.Press ();
			} else {
				vb.Release ();
			}
		} else if (command == "click" && target != null) {
			if (Engine.MouseDown (target)) {
				Console.WriteLine ("pressed:" + Describe (target));
				Engine.MouseUp (target);
			}
		} else if (command == "key" && Enum.TryParse (name, out key) && Enum.IsDefined (key)) {
			Engine.Key (key);
		} else if (command == "camera" && isNumber) {
			arCamera.transform.position = new Vector3 (number, arCamera.transform.position.y, arCamera.transform.position.z);
		} else if (command == "zoom" && isNumber) {
			arCamera.GetComponent<Camera> ().orthographicSize = number;
		} else if (command == "wait" && isNumber) {
			Frames ((int)Math.Round (number / Engine.Step));
			Show ();
			return;
		} else {
			Console.WriteLine ("not understood (no such command, or no such name in the level): " + line);
			return;
		}
		Frames (Settle);
		Show ();
	}

	private static void Frames (int count) {
		for (int i = 0; i < count; i++) {
			Engine.Frame ();
		}
	}

	private static void Show () {
		Console.WriteLine ("-- at " + Time.time.ToString ("F2", CultureInfo.InvariantCulture) + " s:");
		foreach (GameObject go in Engine.Objects.Where (go => go.activeInHierarchy)) {
			Console.WriteLine (Describe (go));
		}
	}

	private static string Describe (GameObject go) {
		string line = "  " + go.name + " at " + go.transform.position;
		TextMesh text = go.GetComponent<TextMesh> ();
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer> ();
		Camera view = go.GetComponent<Camera> ();
		if (text != null) {
			line += " \"" + text.text + "\"";
		}
		if (sprite != null) {
			line += " sprite " + (sprite.sprite == null ? "none" : sprite.sprite.name);
		} else if (go.renderer != null) {
			line += " colour " + go.renderer.material.color;
		}
		if (go.GetComponent<LookAtCamera> () != null) {
			line += " rotation " + go.transform.rotation;
		}
		if (view != null) {
			line += " size " + view.orthographicSize;
		}
		return line;
	}
}
