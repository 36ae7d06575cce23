using UnityEngine;

/// <summary>
/// Copies the reference camera's orthographic size every physics step, so this camera keeps the
/// same zoom.
/// </summary>
public class SettingCamera : MonoBehaviour {
	
	//Referensi Kamera Vuforia
	[SerializeField]private Camera defaultCamera;
		
	// Use this for initialization
	void Start (){
		
	}
	
	// Update is called once per frame
	void FixedUpdate (){
		if (camera.orthographicSize != defaultCamera.orthographicSize){
			camera.orthographicSize = defaultCamera.orthographicSize;
		}
	}
}
