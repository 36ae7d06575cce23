/*
 * Shows the stored high score and the current GameManager score. The first frame IsEnded is true,
 * it refreshes the score, saves it and updates the high score. The Ended flag keeps that from
 * repeating.
 */
using UnityEngine;

public class ResultScript : MonoBehaviour {

	public Transform HighScoreHandle;
	public Transform ScoreNowHandle;
	public int highscore;
	public int scorenow;
	public Transform NewScoreHandle;
	private bool Ended;
	private GameManager GM;

	// Use this for initialization
	// Init
	void Start () {
		GM = GameManager.InstanceGM;
		NewScoreHandle.gameObject.SetActive (false);
		Ended = false;
		DisplayHighScore ();
		DisplayScore ();
	}
	
	// Update is called once per frame
	void Update () {
		if (GM.IsEnded && !Ended){
			Ended = true;
			DisplayScore();
			SaveAndCheckScore ();
			DisplayHighScore();
		}
	}

	//Highscore display
	void DisplayHighScore(){
		highscore = PlayerPrefs.GetInt ("HighScore");
		HighScoreHandle.GetComponent <TextMesh> ().text = string.Format ("HighScore: {0:000}",highscore);
	}

	//Score display
	void DisplayScore(){
		scorenow = GM.Score;
		ScoreNowHandle.GetComponent <TextMesh> ().text = string.Format ("Your Score: {0:000}",scorenow);
	}

	void SaveAndCheckScore(){
		// A tie with the stored high score is not new. With no saved HighScore key GetInt returns
		// 0, so any score above 0 becomes the first high score.
		if (scorenow > PlayerPrefs.GetInt ("HighScore")) {
			NewScoreHandle.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Score", scorenow);
			highscore = PlayerPrefs.GetInt ("Score");
			PlayerPrefs.SetInt ("HighScore", highscore);
			PlayerPrefs.Save ();
		} else {
			NewScoreHandle.gameObject.SetActive (false);
			PlayerPrefs.SetInt ("Score", scorenow);
			PlayerPrefs.Save ();
		}
	}
}
