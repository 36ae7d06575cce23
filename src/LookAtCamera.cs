using UnityEngine;

/// <summary>
/// Turns this object so it faces the camera, using the camera's sideways offset and the depth gap
/// between them.
/// </summary>
public class LookAtCamera : MonoBehaviour {
	public GameObject cameraObj;
	public float theta;
	
	public Vector3 posObj;
	public Vector3 posCam;	

	public float posCamPrevX;
	public float posCamNowX;
	public float deltaPosCamX;

	public float deltaPosCam2Obj;
	public bool isButton;

	// Use this for initialization
	void Start () {
		cameraObj = GameObject.FindGameObjectWithTag ("MainCamera");
		posObj = transform.position;
		posCam = cameraObj.transform.position;
		// The baseline is the object's own x, so the offset is measured from where the object
		// started.
		posCamPrevX = posObj.x;
	}
	
	// Update is called once per frame
	void Update () {
		ObjLookAtCamera ();
	}

	void ObjLookAtCamera () {

		posObj = transform.position;
		posCam = cameraObj.transform.position;
		posCamNowX = posCam.x;		
		deltaPosCamX = posCamNowX - posCamPrevX;
		
		deltaPosCam2Obj = posCam.z - posObj.z;
		// Atan2 copes with a zero depth gap. For example, an offset of 1 at a gap of 1 gives 45
		// degrees.
		theta = Mathf.Atan2 (deltaPosCamX, deltaPosCam2Obj) * Mathf.Rad2Deg;
		
		if (!isButton) {
			transform.rotation = Quaternion.Euler (0f, theta, 0f);		//Rotation objects around the Up direction
		} else {
			// Buttons roll about their own z axis with the angle scaled by 100, so small camera
			// movements show strongly.
			transform.rotation = Quaternion.Euler (transform.eulerAngles.x,transform.eulerAngles.y,theta*100);		//Rotation objects around the right direction
		}
		
	}
}
