/// <summary>
/// The round's shared state: its phase, the score, the timer flag and, for each character slot, whether
/// its character is shown and whether the slot has been released for another spawn. Every script
/// reaches the same instance through InstanceGM.
/// </summary>
public class GameManager {

	private static GameManager instanceGM;
	private bool isStarted;
	private bool isPlaying;
	private bool isEnded;
	private bool paused;
	public int Score;
	public int ObjAmount;
	public bool StartTimer;
	// At least three slots, so the three-slot board's M0..M2 have theirs on any level.
	public bool[] ExistObj = new bool[3];
	public bool[] PunchIsRelease = new bool[3];

	public static GameManager InstanceGM {
		get {
			if (instanceGM == null) {
				instanceGM = new GameManager ();
			}
			return instanceGM;
		}
	}

	// A fresh round at the title: score 0, every slot empty and not released.
	public void InitGameState () {
		isStarted = true;
		isPlaying = false;
		isEnded = false;
		Score = 0;
		StartTimer = false;
		ExistObj = new bool[System.Math.Max (ObjAmount, 3)];
		PunchIsRelease = new bool[ExistObj.Length];
	}

	// Leaving the title begins play.
	public bool IsStarted {
		get { return isStarted; }
		set {
			if (isStarted && !value) {
				isPlaying = true;
			}
			isStarted = value;
		}
	}

	// Stopping play ends the round; at the title there is no play to stop.
	public bool IsPlaying {
		get { return isPlaying; }
		set {
			if (isPlaying && !value) {
				isEnded = true;
			}
			isPlaying = value;
		}
	}

	public bool IsEnded {
		get { return isEnded; }
		set {
			isEnded = value;
			if (isEnded) {
				isPlaying = false;
			}
		}
	}

	public bool getPaused () {
		return paused;
	}

	// The three-slot board's names for slots 0 to 2: the same values, not copies.
	public bool M0 { get { return ExistObj [0]; } set { ExistObj [0] = value; } }
	public bool M1 { get { return ExistObj [1]; } set { ExistObj [1] = value; } }
	public bool M2 { get { return ExistObj [2]; } set { ExistObj [2] = value; } }
	public bool M0R { get { return PunchIsRelease [0]; } set { PunchIsRelease [0] = value; } }
	public bool M1R { get { return PunchIsRelease [1]; } set { PunchIsRelease [1] = value; } }
	public bool M2R { get { return PunchIsRelease [2]; } set { PunchIsRelease [2] = value; } }
}
