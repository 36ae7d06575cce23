/*
 * Checks GameManager's phase changes, the reset done by InitGameState and the three-slot aliases,
 * each on its own instance made with new rather than through the shared InstanceGM.
 */
using Xunit;

// The engine stand-in and GameManager.InstanceGM are shared by every test, so none runs beside another
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameManagerTests {

	[Fact]
	public void StartingAndEndingARound () {
		GameManager title = new GameManager ();
		title.InitGameState ();
		// At the title, play has not begun, so stopping it must not end the round.
		title.IsPlaying = false;
		Assert.False (title.IsEnded);
		title.IsStarted = false;
		Assert.True (title.IsPlaying);

		title.IsPlaying = false;
		Assert.True (title.IsEnded);

		GameManager timedOut = new GameManager ();
		timedOut.InitGameState ();
		timedOut.IsStarted = false;
		// Ending while playing forces IsPlaying to false.
		timedOut.IsEnded = true;
		Assert.False (timedOut.IsPlaying);
	}

	[Fact]
	public void InitGameStateGivesAFreshRound () {
		// With ObjAmount 5, InitGameState sizes both arrays to Max (5, 3) = 5, so index 4 exists.
		GameManager gm = new GameManager { ObjAmount = 5 };
		gm.InitGameState ();
		gm.IsStarted = false;
		gm.Score = 4;
		gm.StartTimer = true;
		gm.ExistObj [4] = true;
		gm.PunchIsRelease [4] = true;
		gm.IsEnded = true;

		gm.InitGameState ();
		Assert.True (gm.IsStarted);
		Assert.False (gm.IsPlaying || gm.IsEnded || gm.StartTimer);
		Assert.Equal (0, gm.Score);
		Assert.Equal (new bool[5], gm.ExistObj);
		Assert.Equal (new bool[5], gm.PunchIsRelease);
	}

	[Fact]
	public void ThreeSlotNamesAreTheSlotFlags () {
		GameManager gm = new GameManager ();
		gm.InitGameState ();
		gm.ExistObj [0] = true;
		gm.M0R = true;
		Assert.True (gm.M0);
		Assert.True (gm.PunchIsRelease [0]);
		gm.M0 = false;
		Assert.False (gm.ExistObj [0]);
	}
}
