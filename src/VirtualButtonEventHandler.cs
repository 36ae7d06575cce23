using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Handles three fixed slots. A slot is respawned only after its button has been released and
/// GameManager reports it as empty.
/// </summary>
public class VirtualButtonEventHandler : MonoBehaviour, IVirtualButtonEventHandler {

	//variabel untuk menampung objek yang akan di spawn
	public GameObject Mole0;
	public GameObject Mole1;
	public GameObject Mole2;

	//Bool flag apakah objek aktif atau tidak
	public bool M0, M1, M2;

	//Bool flag objek berwarna merah atau hijau
	public bool M0set, M1set, M2set;

	//Variabel penentuan waktu spawn secara random
	public int minNum;
	public int maxNum;

	//Variabel penanda kalau tombol boleh ditekan setelah waktu tertentu
	public bool M0R, M1R, M2R;

	//A slot whose spawn is still waiting; a release on it then schedules no second one
	private bool M0S, M1S, M2S;

	private GameManager GM;

	private List<Material> mActiveMaterials;

	
	// Use this for initialization
	void Start () {
		VirtualButtonBehaviour[] virtualButtonBehaviours = GetComponentsInChildren<VirtualButtonBehaviour>();
		for (int i = 0; i < virtualButtonBehaviours.Length; ++i)
			virtualButtonBehaviours[i].RegisterEventHandler(this);

		//inisialisasi game manager
		GM = GameManager.InstanceGM;
		GM.M0 = false;
		GM.M1 = false;
		GM.M2 = false;

		M0R = true;
		M1R = true;
		M2R = true;
	}
	
	// Update is called once per frame
	void Update () {
		M0 = GM.M0;
		M1 = GM.M1;
		M2 = GM.M2;
		// The ready flag is cleared before the coroutine starts, so only one spawn is queued per
		// release.
		if (M0R || GM.M0R) {
			if (!GM.M0) {
				M0R = false;
				GM.M0R = false;
				if (!M0S)
					StartCoroutine (SpawnMole (Mole0));
				M0S = true;
			}
		}
		if (M1R || GM.M1R) {
			if (!GM.M1) {
				M1R = false;
				GM.M1R = false;
				if (!M1S)
					StartCoroutine (SpawnMole (Mole1));
				M1S = true;
			}
		}
		if (M2R || GM.M2R) {
			if (!GM.M2) {
				M2R = false;
				GM.M2R = false;
				if (!M2S)
					StartCoroutine (SpawnMole (Mole2));
				M2S = true;
			}
		}
	}

	//Spawn monster raksasa setelah waktu random selesai
	IEnumerator SpawnMole (GameObject mole){		
		//pengecekan apakah objek yang ditekan aktif atau tidak
		bool check = false;
		if (mole == Mole0) {
			check = GM.M0;
		} else if (mole == Mole1){
			check = GM.M1;
		} else if (mole == Mole2){
			check = GM.M2;
		}

		if (!check) {
			//Spawn Mole
			float randomNum = Random.Range (minNum, maxNum);
			yield return new WaitForSeconds (randomNum);
			
			//pergantian warna
			int randomCol = Random.Range (1, 100);
			// Draws 1 to 99. Odd values give green, which scores +1 when hit. Even values give
			// red, which costs 1.
			switch ((randomCol % 2 == 0) ? 1 : 0) {
			case 0:
				mole.gameObject.renderer.material.color = Color.green;
				if(mole == Mole0){
					M0set = true;
				} else if (mole == Mole1){
					M1set = true;
				} else if (mole == Mole2){
					M2set = true;
				}
				break;
			case 1:
				mole.gameObject.renderer.material.color = Color.red;
				if(mole == Mole0){
					M0set = false;
				} else if (mole == Mole1){
					M1set = false;
				} else if (mole == Mole2){
					M2set = false;
				}
				break;
			default:
				break;
			}

			// The mole is marked present only after the delay, so presses during the wait do
			// nothing.
			mole.gameObject.SetActive (true);
			mole.gameObject.GetComponent <MoleCharScript> ().Activate ();
			if (mole == Mole0) {
				GM.M0 = true;
				M0S = false;
			} else if (mole == Mole1){
				GM.M1 = true;
				M1S = false;
			} else if (mole == Mole2){
				GM.M2 = true;
				M2S = false;
			}
		}
	}
	
	public void OnButtonPressed(VirtualButtonAbstractBehaviour vb)
	{
		Debug.Log("OnButtonPressed::" + vb.VirtualButtonName);
		
		if(!IsValid())
			return;
		
		switch (vb.VirtualButtonName)
		{
		//Jika monster1 ditekan
		case "whack0":
			if (GM.M0){				
				if (M0set){
					GM.Score +=1;
				} else if (!M0set) {
					GM.Score -=1;
				}
				Mole0.GetComponent <MoleCharScript> ().Deactivate ();
			}
			break;
		
		//Jika monster2 ditekan
		case "whack1":
			if (GM.M1) {			
				if (M1set){
					GM.Score +=1;
				} else if (!M1set) {
					GM.Score -=1;
				}
				Mole1.GetComponent <MoleCharScript> ().Deactivate ();
			}
			break;

		//Jika monster3 ditekan
		case "whack2":
			// This slot checks the local copy M2, which is refreshed from GM.M2 each frame, rather
			// than GM.M1 or GM.M0 as the others do.
			if (M2) {
				if (M2set){
					GM.Score +=1;
				} else if (!M2set) {
					GM.Score -=1;
				}
				Mole2.GetComponent <MoleCharScript> ().Deactivate ();				
			}
			break;
		}
	}
	
	public void OnButtonReleased(VirtualButtonAbstractBehaviour vb)
	{
		if(!IsValid())
			return;
		
		Debug.Log("OnButtonReleased::" + vb.VirtualButtonName);
		switch (vb.VirtualButtonName) 
		{
			case "whack0":
				M0R = true;
				break;
			case "whack1":
				M1R = true;
				break;
			case "whack2":
				M2R = true;
				break;
		}
		
	}

	private bool IsValid(){
		//We check that all root objects are not null, else there might have been a kind of configuration error in the editor
		return (Mole0 != null && Mole1 != null && Mole2 != null);
	}

}
