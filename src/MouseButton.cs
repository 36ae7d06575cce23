/*
 * Greys the object while pressed, whitens it on release, and on a completed click hands its name
 * to CheckButton.ButtonAction.
 */
using UnityEngine;

public class MouseButton : MonoBehaviour {

	public AudioClip clickUp;
	public AudioClip clickDown;
	private string namatombol;

	void OnMouseDown()
	{
		renderer.material.color = Color.grey;
	}
	
	void OnMouseUp()
	{
		renderer.material.color = Color.white;
	}
	
	void OnMouseUpAsButton()
	{
		renderer.material.color = Color.white;
		namatombol = name;
		GetComponent<CheckButton> ().ButtonAction (namatombol);
	}

}
