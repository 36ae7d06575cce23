using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Handles any number of slots listed in PunchObj. The lists are filled in parallel by index, and
/// the "whackN" button names map to indices 0 to 4.
/// </summary>
public class VirtualButtonEventHandlerNew : MonoBehaviour, IVirtualButtonEventHandler {	
		
	//Variabel penentuan waktu spawn secara random
	public int minNum;
	public int maxNum;
	public AudioClip[] sfxHit;
	public GameObject StartButton;
	public GameObject RestartButton;
	public GameObject Title;
	public GameObject Press;
	public bool start;
	private bool end;
	private GameManager GM;
	public List<GameObject> PunchObj = new List<GameObject> ();
	public List<bool> ExistObj = new List<bool> ();
	public List<bool> CanPunch = new List<bool> ();
	public List<bool> PunchIsRelease = new List<bool> ();
	// A slot whose spawn is still waiting; a release on it then schedules no second one
	private List<bool> SpawnPending = new List<bool> ();


	// Use this for initialization
	void Awake(){
		GM = GameManager.InstanceGM;
		// Set in Awake so GameManager knows the slot count before any Start runs.
		GM.ObjAmount = PunchObj.Count;
	}

	void Start () {
		start = false;
		end = false;
		StartButton.transform.Rotate (0, 0, 0);
		Title = GameObject.FindGameObjectWithTag ("Title");
		Press = GameObject.FindGameObjectWithTag ("Press");

		VirtualButtonBehaviour[] virtualButtonBehaviours = GetComponentsInChildren<VirtualButtonBehaviour> ();
		for (int i = 0; i < virtualButtonBehaviours.Length; ++i)
			virtualButtonBehaviours [i].RegisterEventHandler (this);
		//for initiation Exist object, Can punch, and Punch Is Release
		for (int i = 0; i < PunchObj.Count; i++) {
			ExistObj.Add (false);
			CanPunch.Add (false);
			// Every slot begins released, so all of them are scheduled as soon as play begins.
			PunchIsRelease.Add (true);
			SpawnPending.Add (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (GM.IsPlaying) {
			for (int i = 0; i < PunchObj.Count; i++) {
				// GM.ExistObj and GM.PunchIsRelease are read with the same indices, so they must
				// hold at least PunchObj.Count entries.
				ExistObj [i] = GM.ExistObj [i];
				if (PunchIsRelease [i] || GM.PunchIsRelease [i]) {
					if (!GM.ExistObj [i]) {
						PunchIsRelease [i] = false;
						GM.PunchIsRelease [i] = false;
						if (!SpawnPending [i])
							StartCoroutine (SpawnMole (PunchObj [i]));
						SpawnPending [i] = true;
					}
				}
			}
		}
		if (GM.IsEnded && !end) {
			// Stops any pending spawns, so nothing pops up after the round is over.
			StopAllCoroutines();
			RestartButton.gameObject.SetActive(true);
		}
	}

	//Spawn monster raksasa setelah waktu random selesai
	IEnumerator SpawnMole (GameObject obj) {		
		//pengecekan apakah objek yang ditekan aktif atau tidak
		bool check = false;
		//Searching match element
		for (int i = 0; i < PunchObj.Count; i++) {
			if(obj == PunchObj[i]){
				check = GM.ExistObj[i];
			}
		}

		if (!check) {
			//Spawn Mole
			float randomNum = Random.Range (minNum, maxNum);
			yield return new WaitForSeconds (randomNum);
			
			//pergantian warna
			int randomCol = Random.Range (1, 100);
			// The character is activated before its picture is set, and its lifetime restarts from
			// this moment.
			obj.gameObject.SetActive (true);
			obj.gameObject.GetComponent <MoleCharScript> ().Activate ();
			// Odd draws make the character punchable, and GameManager counts a hit on it as +1.
			// Even draws make it cost a point.
			switch ((randomCol % 2 == 0) ? 1 : 0) {
			case 0:
				obj.gameObject.GetComponent <MoleCharScript> ().ChangePict (true);
				//Searching match element to set bool
				for(int i = 0; i < PunchObj.Count; i++){
					if (obj == PunchObj[i]){
						CanPunch[i] = true;
					}
				}
				break;
			case 1:
				obj.gameObject.GetComponent <MoleCharScript> ().ChangePict (false);
				//Searching match element to set bool
				for(int i = 0; i < PunchObj.Count; i++){
					if (obj == PunchObj[i]){
						CanPunch[i] = false;
					}
				}
				break;
			default:
				break;
			}			
			//Searching match element to set bool
			for(int i = 0; i < PunchObj.Count; i++){
				if (obj == PunchObj[i]){
					GM.ExistObj[i] = true;
					SpawnPending[i] = false;
				}
			}

		}
	}
	
	public void OnButtonPressed(VirtualButtonAbstractBehaviour vb)	{
		Debug.Log("OnButtonPressed::" + vb.VirtualButtonName);
		int numTmp = 0;
		if(!IsValid())
			return;
		
		switch (vb.VirtualButtonName)
		{
		//Jika monster1 ditekan
		case "whack0":
			numTmp = 0;
			Whacked(numTmp);
			break;
		
		//Jika monster2 ditekan
		case "whack1":
			numTmp = 1;
			Whacked(numTmp);
			break;

		//Jika monster3 ditekan
		case "whack2":
			numTmp = 2;
			Whacked(numTmp);
			break;
		//Jika monster4 ditekan
		case "whack3":
			numTmp = 3;
			Whacked(numTmp);
			break;
		//Jika monster5 ditekan
		case "whack4":
			numTmp = 4;
			Whacked(numTmp);
			break;
		// Hides the title screen as soon as the press happens. GameManager's IsStarted is cleared
		// only on release.
		case "start":
			start = true;
			StartButton.gameObject.SetActive(false);
			Title.gameObject.SetActive(false);
			Press.gameObject.SetActive(false);
			break;
		case "restart":
			end = true;
			RestartButton.gameObject.SetActive(false);
			break;
		}
	}

	void Whacked(int num){
		//Script yang dilakukan hanya saat objek aktif.
		if (GM.ExistObj [num]) {
			audio.clip = sfxHit[0];
			audio.Play ();
			//Jika dapat menerima punch
			if (CanPunch [num]) {
				GM.Score += 1;
			} else if (!CanPunch [num]) {
				//objek berwarna merah jadi tidak bsia terkana punch, score dikurang
				GM.Score -= 1;
			}
			PunchObj [num].GetComponent <MoleCharScript> ().Hitted ();
		}
	}
	
	public void OnButtonReleased(VirtualButtonAbstractBehaviour vb){
		int numTmp = 0;
		if(!IsValid())
			return;
		
		Debug.Log("OnButtonReleased::" + vb.VirtualButtonName);
		switch (vb.VirtualButtonName) 
		{
		case "whack0":
			numTmp = 0;
			PunchIsRelease[numTmp] = true;
			break;
		case "whack1":
			numTmp = 1;
			PunchIsRelease[numTmp] = true;
			break;
		case "whack2":
			numTmp = 2;
			PunchIsRelease[numTmp] = true;
			break;
		case "whack3":
			numTmp = 3;
			PunchIsRelease[numTmp] = true;
			break;
		case "whack4":
			numTmp = 4;
			PunchIsRelease[numTmp] = true;
			break;
		case "start":
			if(GM.IsStarted){
				audio.clip = sfxHit[1];
				audio.Play();
			}
			GM.IsStarted = false;
			break;
		case "restart":
			//Restart level
			if(GM.IsEnded){
				// Restart reloads the whole scene, which resets all state held in this scene.
				Application.LoadLevel (Application.loadedLevel);
			}
			break;
		}		
	}

	private bool IsValid(){
		// Returns false for an empty PunchObj and for any null entry.
		bool check = false;
		//We check that all root objects are not null, else there might have been a kind of configuration error in the editor
		for (int i = 0; i < PunchObj.Count; i++) {
			if(PunchObj[i] != null){
				check = true;
			}else {
				check = false;
				break;
			}
		}
		return check;
	}

}
