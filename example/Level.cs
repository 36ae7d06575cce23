// The game's level as the Unity editor's scene would hold it, built in code, since engine scenes are
// not written here. Art and sound are blank named placeholders.
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Made before Engine.Load, which starts a new scene list, so the three templates land in the list
/// being thrown away and are never shown, woken or run.
/// </summary>
public static class Level {

	// Templates that the characters copy into the level when hit; they are not in the level themselves
	private static GameObject explosion;
	private static GameObject plusOne;
	private static GameObject minusOne;

	// Registers the level with the engine and loads it
	public static void Load () {
		explosion = new GameObject ("Explosion");
		plusOne = new GameObject ("PlusOne");
		minusOne = new GameObject ("MinusOne");
		// Cleared first so that repeated loads (every test calls Load) leave one builder at index
		// 0, which Load (0) here and any later reload of level 0 rebuild.
		Engine.Levels.Clear ();
		Engine.Levels.Add (Build);
		Engine.Load (0);
	}

	/// <summary>
	/// Searches only the current scene and gives null for an unknown name; copies of templates are
	/// found as "Explosion(Clone)" and the like.
	/// </summary>
	public static GameObject Find (string name) => Engine.Objects.FirstOrDefault (go => go.name == name);

	private static void Build () {
		GameObject arCamera = Make ("ARCamera", null, 0, 0, 10);
		arCamera.tag = "MainCamera";
		Camera arView = arCamera.AddComponent<Camera> ();
		GameObject settingCamera = Make ("SettingCamera", null, 0, 0, 10);
		settingCamera.AddComponent<Camera> ();
		// Set as the engine's loader sets a serialized private field
		typeof (SettingCamera).GetField ("defaultCamera", BindingFlags.Instance | BindingFlags.NonPublic).SetValue (settingCamera.AddComponent<SettingCamera> (), arView);

		GameObject state = Make ("GameState", null, 0, 0, 0);
		GameState gameState = state.AddComponent<GameState> ();
		// Each display is parented under GameState, so hiding GameState's children hides their
		// texts and markers with them.
		gameState.startDisplay = Make ("StartDisplay", state, 0, 0, 0).transform;
		GameObject scoreDisplay = Make ("ScoreDisplay", state, 0, 3, 0);
		ScoreScript scoreScript = scoreDisplay.AddComponent<ScoreScript> ();
		scoreScript.scoreTxt = Text ("ScoreText", scoreDisplay, "");
		scoreScript.timerTxt = Text ("TimerText", scoreDisplay, "");
		// The round's length in seconds; the score display starts at "00:30".
		scoreScript.totalTime = 30;
		gameState.scoreDisplay = scoreDisplay.transform;
		GameObject endDisplay = Make ("EndDisplay", state, 0, 0, -1);
		ResultScript result = endDisplay.AddComponent<ResultScript> ();
		result.ScoreNowHandle = Text ("YourScore", endDisplay, "");
		result.HighScoreHandle = Text ("HighScore", endDisplay, "");
		result.NewScoreHandle = Make ("NewScore", endDisplay, 0, 0, -1).transform;
		gameState.endDisplay = endDisplay.transform;

		GameObject boardObject = Make ("Board", null, 0, 0, 0);
		boardObject.AddComponent<AudioSource> ();
		VirtualButtonEventHandlerNew board = boardObject.AddComponent<VirtualButtonEventHandlerNew> ();
		// Index 0 is the hit sound and index 1 the start sound, which the host prints as "sound:
		// hit" and "sound: start".
		board.sfxHit = new [] { Asset<AudioClip> ("hit"), Asset<AudioClip> ("start") };
		board.minNum = 1;
		board.maxNum = 3;
		// Children of Board, so the board's GetComponentsInChildren finds them; the host's press
		// and release commands match on VirtualButtonName, as in "press whack4".
		foreach (string button in new [] { "whack0", "whack1", "whack2", "whack3", "whack4", "start", "restart" }) {
			Make ("VirtualButton-" + button, boardObject, 0, 0, 0).AddComponent<VirtualButtonBehaviour> ().VirtualButtonName = button;
		}
		// The list index is the slot number: PunchObj [i] is Mole i.
		for (int i = 0; i < 5; i++) {
			board.PunchObj.Add (Character (i));
		}

		// Tagged so that scripts can find them by tag; the stub's tag search skips inactive
		// objects.
		Text ("Title", null, "Whack-a-mole").gameObject.tag = "Title";
		Text ("Press", null, "Cover START to play").gameObject.tag = "Press";
		GameObject buttons = Make ("Buttons", null, 0, 0, 0);
		buttons.tag = "Buttons";
		// The clickable buttons carry the same names as the virtual buttons, "start" and
		// "restart".
		board.StartButton = Button ("start", buttons, board);
		board.RestartButton = Button ("restart", buttons, board);
		board.RestartButton.SetActive (false);
	}

	// Character i stands at its own place in the row, its platform below it; both hidden at load
	private static GameObject Character (int i) {
		// x is 2i - 4, so the five characters stand at -4, -2, 0, 2 and 4; Mole4's explosion lands
		// at x 4.
		GameObject mole = Make ("Mole" + i, null, 2 * i - 4, 0, 0);
		mole.AddComponent<SpriteRenderer> ();
		mole.AddComponent<AudioSource> ();
		MoleCharScript character = mole.AddComponent<MoleCharScript> ();
		// Bounds of a character's life in seconds; the tests expect each drawn life to fall
		// between 2 and 4.
		character.lifeMin = 2;
		character.lifeMax = 4;
		character.sfx = new [] { Asset<AudioClip> ("hit-red"), Asset<AudioClip> ("hit-green") };
		character.spriteList = new [] { Asset<Sprite> ("not-punchable"), Asset<Sprite> ("punchable-a"), Asset<Sprite> ("punchable-b") };
		character.color = new [] { Asset<Sprite> ("platform-red"), Asset<Sprite> ("platform-green") };
		character.explosion = explosion;
		// Index 0 is the +1 template and index 1 the -1 one; a punchable hit shows PlusOne(Clone).
		character.hitNum = new [] { plusOne, minusOne };
		GameObject platform = Make ("Platform" + i, null, 2 * i - 4, -1, 1);
		// The same coordinates are repeated because positions here are world positions and a child
		// does not follow its parent.
		Make ("PlatformSprite" + i, platform, 2 * i - 4, -1, 1).AddComponent<SpriteRenderer> ();
		character.plat = platform.transform;
		// Hiding the platform also hides its sprite child, since activeInHierarchy checks every
		// parent.
		platform.SetActive (false);
		mole.AddComponent<LookAtCamera> ();
		mole.SetActive (false);
		return mole;
	}

	private static GameObject Button (string name, GameObject parent, VirtualButtonEventHandlerNew board) {
		GameObject button = Make (name, parent, 0, -3, 0);
		// The Renderer's material colour is what MouseButton changes on a click, and the collider
		// is required because the engine delivers mouse messages only through an enabled 2D
		// collider.
		button.AddComponent<Renderer> ();
		button.AddComponent<BoxCollider2D> ();
		button.AddComponent<MouseButton> ();
		button.AddComponent<CheckButton> ().board = board;
		button.AddComponent<LookAtCamera> ().isButton = true;
		return button;
	}

	/// <summary>
	/// The position is set before parenting, and it stays the same after parenting because
	/// positions are world positions.
	/// </summary>
	private static GameObject Make (string name, GameObject parent, float x, float y, float z) {
		GameObject go = new GameObject (name);
		go.transform.position = new Vector3 (x, y, z);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		return go;
	}

	private static Transform Text (string name, GameObject parent, string text) {
		GameObject go = Make (name, parent, 0, 0, 0);
		go.AddComponent<TextMesh> ().text = text;
		return go.transform;
	}

	/// <summary>
	/// A blank asset that carries only a name, which is all the host prints for a sprite or a
	/// sound.
	/// </summary>
	private static T Asset<T> (string name) where T : Object, new () => new T { name = name };
}
