/*
 * Keeps the start, score and end displays in step with the GameManager singleton's phase flags,
 * and starts or stops its timer. Awake hides the displays and centres them. Start then fetches
 * GameManager.InstanceGM and initialises it. Each frame reads keys, copies the flags, then applies
 * them.
 */
using UnityEngine;

public class GameState : MonoBehaviour {

	public Transform startDisplay;
	public Transform endDisplay;
	public Transform scoreDisplay;
	public bool isStarted;
	public bool isPlaying;
	public bool isEnded;
	public bool paused;
	private GameManager GM;

	// Awake is called first
	void Awake () {
		InitDisplaying();
		InitPositionDisplay();
	}
	// Use this for initialization
	void Start () {
		GM = GameManager.InstanceGM;
		InitGameManager ();
		CheckGameState ();
	}
	
	// Update is called once per frame
	void Update () {
		CheckInputState ();
		CheckLogicState ();
		CheckGameState ();
	}

	void InitGameManager(){
		GM.InitGameState ();
	}

	void InitDisplaying(){
		startDisplay.gameObject.SetActive (false);
		endDisplay.gameObject.SetActive (false);
		scoreDisplay.gameObject.SetActive (false);
	}

	void InitPositionDisplay(){
		// Each display keeps its own depth but takes this object's x and y, so both screens sit
		// centred on it.
		startDisplay.position = new Vector3 (transform.position.x,transform.position.y,startDisplay.position.z);
		endDisplay.position = new Vector3 (transform.position.x,transform.position.y,endDisplay.position.z);
	}

	void CheckLogicState(){
		isStarted = GM.IsStarted;
		isPlaying = GM.IsPlaying;
		isEnded = GM.IsEnded;
		paused = GM.getPaused ();
	}

	void CheckInputState(){
		// E clears IsPlaying and reapplies the displays at once; Delete removes only the saved
		// high score.
		if (Input.GetKeyDown (KeyCode.E)) {
			GM.IsPlaying = false;
			CheckGameState ();
		}
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
		if (Input.GetKeyDown (KeyCode.Delete)) {
			PlayerPrefs.DeleteKey ("HighScore");
		}
	}

	void CheckGameState(){
		CheckLogicState ();
		//Memeriksa jika screen start menu aktif atau tidak
		if (isStarted) {
			startDisplay.gameObject.SetActive (false);
			endDisplay.gameObject.SetActive (false);
			scoreDisplay.gameObject.SetActive (false);
		}
		if (!isStarted){
			startDisplay.gameObject.SetActive (true);
		}
		// Later checks override earlier ones: with IsStarted false and IsPlaying true, the start
		// display shown just above is hidden again here.
		if (isPlaying && !isStarted && !isEnded) {
			GM.StartTimer = true;//memulai sistem perhitungan waktu
			startDisplay.gameObject.SetActive (false);
			scoreDisplay.gameObject.SetActive (true);
			endDisplay.gameObject.SetActive (false);
		}
		if (isEnded && !isPlaying && !isStarted) {
			GM.StartTimer = false;
			startDisplay.gameObject.SetActive (false);
			scoreDisplay.gameObject.SetActive (false);
			endDisplay.gameObject.SetActive (true);
		}
	}

	public void ActiveButton(bool activeButton, string objTag){
		// Takes the first object with the tag and toggles every BoxCollider2D on it and its
		// children, so those buttons stop or resume receiving mouse events.
		BoxCollider2D[] buttonColls = GameObject.FindGameObjectWithTag (objTag).GetComponentsInChildren <BoxCollider2D> ();
		foreach (Collider2D buttonBox in buttonColls) {
			buttonBox.enabled = activeButton;
		}
	}
}
