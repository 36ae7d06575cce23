// A plain stand-in for the AR device's virtual buttons (Vuforia), which are not on these machines. The
// host presses and releases a button in place of a hand covering the printed one.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public interface IVirtualButtonEventHandler {
	void OnButtonPressed (VirtualButtonAbstractBehaviour vb);
	void OnButtonReleased (VirtualButtonAbstractBehaviour vb);
}

public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour {
	public string VirtualButtonName;
	private readonly List<IVirtualButtonEventHandler> handlers = new List<IVirtualButtonEventHandler> ();

	public void RegisterEventHandler (IVirtualButtonEventHandler handler) => handlers.Add (handler);

	public void Press () {
		foreach (IVirtualButtonEventHandler handler in handlers.ToList ())
			handler.OnButtonPressed (this);
	}

	public void Release () {
		foreach (IVirtualButtonEventHandler handler in handlers.ToList ())
			handler.OnButtonReleased (this);
	}
}

public class VirtualButtonBehaviour : VirtualButtonAbstractBehaviour { }
