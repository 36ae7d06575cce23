/*
 * Drives one pop-up character and its platform. It picks a random lifetime between lifeMin and
 * lifeMax, and shows the platform on Activate. It swaps sprite, sound and platform colour by a hit
 * flag. On a hit, timeout or game end, it hides both objects and clears its slot in the
 * GameManager's ExistObj list. The slot index comes from the object's name, Mole0 to Mole4; any
 * other name leaves the shared lists untouched. On timeout it also sets that slot's PunchIsRelease
 * flag, so a spawner can schedule the next appearance.
 */
using UnityEngine;

public class MoleCharScript : MonoBehaviour {

	//variable allow objecy active time
	public float lifeMin;
	public float lifeMax;
	public float life;
	private float timeToDie;
	
	//paritcle & Sound
	public GameObject explosion;
	public GameObject[] hitNum;
	public AudioClip[] sfx;
	public Sprite[] spriteList;
	public Sprite[] color;

	//Objek platform
	public Transform plat;

	//variabel penampung posisi awal
	private Vector3 posisiAwal;

	private bool hantu;

	private GameManager GM;

	// Use this for initialization
	void Start () {
		GM = GameManager.InstanceGM;
		//set timer
		life = Random.Range (lifeMin, lifeMax);
		// timeToDie is an absolute game time: life 3 at Time.time 10 gives 13, and CountDown fires
		// on the first frame after that.
		timeToDie = life + Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		CountDown ();
		if (GM.IsEnded) {
			// Runs every frame while the game is over, so the character and its platform stay
			// hidden.
			Deactivate ();
		}
	}

	//mengganti tampilan monster
	public void ChangePict (bool hit) {
		if (!hit) {
			GetComponent <SpriteRenderer> ().sprite = spriteList [0];
			hantu = false;
			audio.clip = sfx [0];
			plat.GetComponentInChildren <SpriteRenderer> ().sprite = color[0];
		} else {
			int randomMole = Random.Range (1, 100);
			// Random.Range(1, 100) yields 1 to 99; the 24 multiples of 4 pick spriteList[1], and
			// the other 75 values pick spriteList[2].
			switch ((randomMole % 4 == 0) ? 1 : 0) {
			case 0:
				GetComponent <SpriteRenderer> ().sprite = spriteList [2];				
				break;
			case 1:
				GetComponent <SpriteRenderer> ().sprite = spriteList [1];			
				break;
			default:
				break;
			}
			hantu = true;
			audio.clip = sfx [1];
			plat.GetComponentInChildren <SpriteRenderer> ().sprite = color[1];
		}
	}

	//Mengaktifkan Objek	
	public void Activate () {
		life = Random.Range (lifeMin, lifeMax);
		timeToDie = life + Time.time;
		plat.gameObject.SetActive (true);
		// Moves the platform to this character's depth while keeping its own x and y.
		plat.position = new Vector3 (plat.position.x, plat.position.y, transform.position.z); 		
	}

	//Jika ditekan
	public void Hitted () {
		//spawn bintang dan gambar
		Instantiate (explosion, transform.position, Quaternion.identity);
		Vector3 posi = new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z);
		Quaternion rot = Quaternion.identity;
		// hantu was set by the last ChangePict call, so the marker spawned here matches the sprite
		// shown.
		if (hantu) {
			Instantiate (hitNum [0],posi, rot);
		} else {
			Instantiate (hitNum [1],posi, rot);
		}

		//sound elemen effect
		audio.Play ();
		
		int numTmp = 0;
		switch (name) {
			case "Mole0":
				numTmp = 0;
				GM.ExistObj[numTmp] = false;
				break;
			case "Mole1":
				numTmp = 1;
				GM.ExistObj[numTmp] = false;
				break;
			case "Mole2":
				numTmp = 2;
				GM.ExistObj[numTmp] = false;
				break;
			case "Mole3":
				numTmp = 3;
				GM.ExistObj[numTmp] = false;
				break;
			case "Mole4":
				numTmp = 4;
				GM.ExistObj[numTmp] = false;
				break;
		}
		
		//Non aktifkan objek
		gameObject.SetActive (false);
		plat.gameObject.SetActive (false);
	}

	//Menonaktifkan objek
	public void Deactivate () {		
		int numTmp = 0;
		switch (name) {
		case "Mole0":
			numTmp = 0;
			GM.ExistObj[numTmp] = false;
			break;
		case "Mole1":
			numTmp = 1;
			GM.ExistObj[numTmp] = false;
			break;
		case "Mole2":
			numTmp = 2;
			GM.ExistObj[numTmp] = false;
			break;
		case "Mole3":
			numTmp = 3;
			GM.ExistObj[numTmp] = false;
			break;
		case "Mole4":
			numTmp = 4;
			GM.ExistObj[numTmp] = false;
			break;
		}
		
		//Non aktifkan objek
		gameObject.SetActive (false);
		plat.gameObject.SetActive (false);
		
	}

	//Hitung Mundur dari karakter monster
	void CountDown () {
		int numTmp = 0;
		if (timeToDie < Time.time) {
			// Deactivate clears ExistObj first, then the release flag is raised, so the slot reads
			// as empty when a spawn is next scheduled.
			Deactivate ();
			switch (name) {
			case "Mole0":
				numTmp = 0;
				GM.PunchIsRelease[numTmp] = true;	
				break;
			case "Mole1":
				numTmp = 1;
				GM.PunchIsRelease[numTmp] = true;
				break;
			case "Mole2":
				numTmp = 2;
				GM.PunchIsRelease[numTmp] = true;
				break;
			case "Mole3":
				numTmp = 3;
				GM.PunchIsRelease[numTmp] = true;
				break;
			case "Mole4":
				numTmp = 4;
				GM.PunchIsRelease[numTmp] = true;
				break;
			}
		}
	}
}
