/*
 * Drives the example's level as the host does, through Program.Run and Engine.Frame, then reads
 * what is shown back by object name. Level.Load rebuilds the objects for each test, but
 * GameManager.InstanceGM and the in-memory PlayerPrefs carry over from test to test, so tests that
 * read HighScore set it first. Until runs frames on simulated time so that waits on random spawns
 * end as soon as their condition holds.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game's play on the example's level, driven as the example drives it
public class PlayTests {

	/// <summary>
	/// The shared singleton, so it also holds state left by earlier tests.
	/// </summary>
	private static GameManager GM => GameManager.InstanceGM;
	/// <summary>
	/// Looked up on every use, because each Level.Load replaces all the objects.
	/// </summary>
	private static VirtualButtonEventHandlerNew Board => Level.Find ("Board").GetComponent<VirtualButtonEventHandlerNew> ();

	/// <summary>
	/// Throws on an unknown name, since Level.Find then gives null.
	/// </summary>
	private static bool Shown (string name) => Level.Find (name).activeInHierarchy;

	private static bool AnyCharacterShown => Enumerable.Range (0, 5).Any (i => Shown ("Mole" + i));

	private static string Text (string name) => Level.Find (name).GetComponent<TextMesh> ().text;

	/// <summary>
	/// Captures the printed sound lines. The output is not set back, so later tests keep writing
	/// into it.
	/// </summary>
	private static StringWriter Output () {
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		return output;
	}

	/// <summary>
	/// Each Run call is followed by 5 frames of 0.02 s, so play begins 0.1 s before Play returns.
	/// </summary>
	private static void Play () {
		Level.Load ();
		Program.Run ("press start");
		Program.Run ("release start");
	}

	// Runs frames until the condition holds, at most 20 s, and gives the time it held
	private static float Until (Func<bool> condition) {
		// 1000 frames of 0.02 s make the 20 s limit.
		for (int i = 0; i < 1000 && !condition (); i++) {
			Engine.Frame ();
		}
		// Fails the test if the condition never held within the limit.
		Assert.True (condition ());
		return Time.time;
	}

	[Fact]
	public void TitleThenStart () {
		StringWriter output = Output ();
		Level.Load ();
		Assert.True (Shown ("Title") && Shown ("Press") && Shown ("start"));
		Assert.False (Shown ("StartDisplay") || Shown ("ScoreDisplay") || Shown ("EndDisplay"));
		Program.Run ("press start");
		Assert.False (Shown ("Title") || Shown ("Press") || Shown ("start"));
		Program.Run ("release start");
		// The start sound must be printed once only, across both the press and the release.
		Assert.Single (output.ToString ().Split ('\n'), line => line == "sound: start");
		Assert.True (Shown ("ScoreDisplay"));
		Assert.Equal ("Score: 000", Text ("ScoreText"));
		Assert.Equal ("00:30", Text ("TimerText"));
	}

	[Fact]
	public void CharactersPopUpAndExpire () {
		Play ();
		// Play began at the release, which the example follows with a tenth of a second of frames
		float start = Time.time - 0.1f;
		for (int i = 0; i < 5; i++) {
			// A fresh local for each pass, so each lambda reads its own slot and not the shared
			// loop variable.
			string slot = i.ToString ();
			Assert.InRange (Until (() => Shown ("Mole" + slot)) - start, 1, 2.1f);
			bool punchable = Board.CanPunch [i];
			// "not-punchable" does not start with "punchable", so the prefix separates it from
			// punchable-a and punchable-b.
			Assert.Equal (punchable, Level.Find ("Mole" + slot).GetComponent<SpriteRenderer> ().sprite.name.StartsWith ("punchable"));
			Assert.Equal (punchable ? "platform-green" : "platform-red", Level.Find ("PlatformSprite" + slot).GetComponent<SpriteRenderer> ().sprite.name);
		}
		float life = Level.Find ("Mole0").GetComponent<MoleCharScript> ().life;
		Assert.InRange (life, 2, 4);
		float hidden = Until (() => !Shown ("Mole0"));
		// Mole0 appeared 1 to 2.1 s after play began, so it hides that long plus its life after
		// the start.
		Assert.InRange (hidden - start, 1 + life, 2.1f + life);
		Assert.InRange (Until (() => Shown ("Mole0")) - hidden, 1, 2.1f);
	}

	[Fact]
	public void HitACharacter () {
		StringWriter output = Output ();
		Play ();
		Until (() => Shown ("Mole4"));
		bool punchable = Board.CanPunch [4];
		Program.Run ("press whack4");
		Assert.Contains ("sound: hit\n", output.ToString ());
		// A punchable character gives +1 and any other gives -1, from a score of 0.
		Assert.Equal (punchable ? 1 : -1, GM.Score);
		// Mole4 stands at x = 2 * 4 - 4 = 4.
		Assert.Equal (4, Level.Find ("Explosion(Clone)").transform.position.x);
		Assert.Equal (1, Level.Find (punchable ? "PlusOne(Clone)" : "MinusOne(Clone)").transform.position.y);
		Assert.False (Shown ("Mole4") || Shown ("Platform4"));
		Program.Run ("release whack4");
		Until (() => Shown ("Mole4"));
	}

	[Fact]
	public void PressAndReleaseOnAnEmptySlotChangeNothing () {
		Play ();
		Program.Run ("press whack0");
		Assert.Equal (0, GM.Score);
		Assert.Null (Level.Find ("Explosion(Clone)"));
		// The slot's spawn is still waiting: the release must not queue a second one that shows it anew
		Program.Run ("release whack0");
		Until (() => Shown ("Mole0"));
		MoleCharScript mole = Level.Find ("Mole0").GetComponent<MoleCharScript> ();
		float life = mole.life;
		// Stops at the first hide or at any change of life; an unchanged life means the character
		// ran out its one life and was not shown a second time.
		Until (() => !Shown ("Mole0") || mole.life != life);
		Assert.Equal (life, mole.life);
	}

	[Fact]
	public void Countdown () {
		Play ();
		// One second is 50 frames, and the timer drops from 00:30 to 00:29.
		Program.Run ("wait 1");
		Assert.Equal ("00:29", Text ("TimerText"));
		// 30.5 s after play began the timer reads 00:00 and the end display is shown.
		Program.Run ("wait 29.5");
		Assert.Equal ("00:00", Text ("TimerText"));
		Assert.True (Shown ("EndDisplay"));
	}

	[Fact]
	public void EndOfRoundKeepsANewBest () {
		// -1 lets a score of 0 count as a new best, which is then stored as 0.
		PlayerPrefs.SetInt ("HighScore", -1);
		Play ();
		Program.Run ("wait 1.5");
		Program.Run ("key E");
		Assert.True (Shown ("EndDisplay") && Shown ("NewScore") && Shown ("restart"));
		Assert.False (Shown ("ScoreDisplay") || AnyCharacterShown);
		Assert.Equal ("Your Score: 000", Text ("YourScore"));
		Assert.Equal ("HighScore: 000", Text ("HighScore"));
		Assert.Equal (0, PlayerPrefs.GetInt ("HighScore"));
		// Three more seconds after the end bring no character back.
		Program.Run ("wait 3");
		Assert.False (AnyCharacterShown);
	}

	[Fact]
	public void ATieWithTheBestShowsNoNewScoreMarker () {
		// An equal score of 0 is not a new best.
		PlayerPrefs.SetInt ("HighScore", 0);
		Play ();
		Program.Run ("key E");
		Assert.True (Shown ("EndDisplay"));
		Assert.False (Shown ("NewScore"));
	}

	[Fact]
	public void RestartAfterTheEnd () {
		// One hit gives a score of at most 1, so the stored best of 7 must remain.
		PlayerPrefs.SetInt ("HighScore", 7);
		Play ();
		Until (() => Shown ("Mole3"));
		Program.Run ("press whack3");
		Program.Run ("key E");
		// After the end, restart loads the level again, back to the title.
		Program.Run ("press restart");
		Program.Run ("release restart");
		Assert.True (Shown ("Title") && Shown ("start"));
		Assert.False (Shown ("EndDisplay") || Shown ("restart") || AnyCharacterShown);
		Assert.Equal (7, PlayerPrefs.GetInt ("HighScore"));
		Program.Run ("press start");
		Program.Run ("release start");
		Assert.Equal ("Score: 000", Text ("ScoreText"));
		Assert.Equal ("00:30", Text ("TimerText"));
	}

	[Fact]
	public void RestartBeforeTheEndDoesNotReload () {
		Play ();
		GameObject state = Level.Find ("GameState");
		Program.Run ("press restart");
		Program.Run ("release restart");
		// A reload would build a new GameState object, so the same one shows that nothing was
		// reloaded.
		Assert.Same (state, Level.Find ("GameState"));
		Assert.True (GM.IsPlaying);
	}

	[Fact]
	public void Keys () {
		Play ();
		// A key is down only during the next frame, so one Frame is enough.
		Engine.Key (KeyCode.E);
		Engine.Frame ();
		Assert.True (Shown ("EndDisplay"));
		Assert.False (Shown ("ScoreDisplay"));
		PlayerPrefs.SetInt ("HighScore", 9);
		Program.Run ("key Delete");
		// DeleteKey removes the key, and GetInt then gives 0.
		Assert.Equal (0, PlayerPrefs.GetInt ("HighScore"));
		Program.Run ("key Escape");
		Assert.True (Engine.QuitRequested);
	}

	[Fact]
	public void MouseButtons () {
		Level.Load ();
		GameObject start = Level.Find ("start");
		// True because start is active and has an enabled BoxCollider2D.
		Assert.True (Engine.MouseDown (start));
		Assert.Equal (Color.grey, start.renderer.material.color);
		Engine.MouseUp (start);
		Assert.Equal (Color.white, start.renderer.material.color);
		// Five frames let the click's start take effect.
		Program.Run ("wait 0.1");
		Assert.False (Shown ("Title"));
		Assert.True (Shown ("ScoreDisplay"));
	}

	[Fact]
	public void FaceTheCamera () {
		double theta = Math.Atan2 (1, 10);
		Level.Load ();
		Program.Run ("camera 1");
		Assert.Equal (Math.Sin (theta * 100 / 2), Level.Find ("start").transform.rotation.z, 3);
		// A button's own tilt about x stays while it rolls
		Level.Find ("start").transform.rotation = Quaternion.Euler (30, 0, 0);
		Program.Run ("camera 2");
		Assert.Equal (30, Level.Find ("start").transform.eulerAngles.x, 3);
		Play ();
		Until (() => Shown ("Mole2"));
		Program.Run ("camera 1");
		// Mole2 stands at x = 2 * 2 - 4 = 0, so it turns by theta about y and rotation.y is sin
		// (theta / 2).
		Assert.Equal (Math.Sin (theta / 2), Level.Find ("Mole2").transform.rotation.y, 3);
	}

	[Fact]
	public void FollowTheZoom () {
		Level.Load ();
		Level.Find ("ARCamera").GetComponent<Camera> ().orthographicSize = 7;
		Engine.Frame ();
		// SettingCamera copies the AR camera's size within one frame.
		Assert.Equal (7, Level.Find ("SettingCamera").GetComponent<Camera> ().orthographicSize);
	}

	[Fact]
	public void ButtonCollidersOnAndOff () {
		Level.Load ();
		GameState state = Level.Find ("GameState").GetComponent<GameState> ();
		// With the button colliders off, the engine refuses the click and the title stays.
		state.ActiveButton (false, "Buttons");
		Program.Run ("click start");
		Assert.True (Shown ("Title"));
		state.ActiveButton (true, "Buttons");
		Program.Run ("click start");
		Assert.False (Shown ("Title"));
	}

	[Fact]
	public void TheBoardRefusesPressesWhenACharacterIsMissing () {
		Level.Load ();
		// With a slot empty, the board refuses the start press and the title stays.
		Board.PunchObj [4] = null;
		Program.Run ("press start");
		Assert.True (Shown ("Title") && Shown ("start"));
	}
}
