using UnityEngine;

/// <summary>
/// Lets a mouse click stand for the virtual button of the same name: the board handles a press and a
/// release of that button, as if a hand had covered it and moved away.
/// </summary>
public class CheckButton : MonoBehaviour {

	public VirtualButtonEventHandlerNew board;

	public void ButtonAction (string buttonName) {
		foreach (VirtualButtonBehaviour vb in board.GetComponentsInChildren<VirtualButtonBehaviour> ()) {
			if (vb.VirtualButtonName == buttonName) {
				board.OnButtonPressed (vb);
				board.OnButtonReleased (vb);
			}
		}
	}
}
