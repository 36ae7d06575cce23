/*
 * While GameManager.StartTimer is set, shows the score and a minutes:seconds countdown. It starts
 * a one-second coroutine on the first such frame and sets IsEnded once the count reaches zero.
 */
using UnityEngine;
using System.Collections;

public class ScoreScript : MonoBehaviour {

	public float score;
	public Transform scoreTxt;
	public Transform timerTxt;
	private int timer;
	private int Tmenit;
	private int Tdetik;
	private float startTime;
	private float timeNow;
	private float runTime;
	public int totalTime;
	public Font myFont;
	public int mySize;
	private bool start;
	private GameManager GM;

	// Use this for initialization
	void Start () {
		GM = GameManager.InstanceGM;
		timer = totalTime;
		start = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (GM.StartTimer){
			score = GM.Score;
			CheckStartTime ();
			DisplayTimer ();
			DisplayText ();
		}
	}

	void DisplayTimer () {
		if (timer == 0 || timer < 0) {
			StopCoroutine ("CountDown");
			timer = 0;
			GM.IsEnded = true;
		}
		// Example: timer 125 gives 2 minutes and 5 seconds, shown as 02:05.
		Tmenit = timer / 60;
		Tdetik = timer % 60;
	}

	void CheckStartTime () {
		// The start flag keeps the coroutine from being started again on later frames.
		if (GM.StartTimer && !start) {
			start = true;
			StartCoroutine (CountDown (totalTime));
		}
	}

	//Counting Down Timer
	IEnumerator CountDown(int count){		
		// Each pass waits a second, then lowers totalTime by one, so count passes take count
		// seconds and end with timer at zero.
		for (int i = 0; i < count; i++){			
			timer = totalTime;
			yield return new WaitForSeconds (1);
			totalTime--;
			timer = totalTime;
		}
	}

	//Displaying wordings including Score and Waktu
	void DisplayText(){
		scoreTxt.GetComponent <TextMesh> ().text = string.Format ("Score: {0:000}",score);
		timerTxt.GetComponent <TextMesh> ().text = string.Format ("{0:00}:{1:00}",Tmenit,Tdetik);
	}

}
