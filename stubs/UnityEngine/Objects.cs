// A plain stand-in for the Unity engine, which is not on these machines and is not rebuilt: scene
// objects and scripts, with only the members that src/ and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		private string objectName;
		public virtual string name { get => objectName; set => objectName = value; }

		// Places a copy of a template object in the level. The copy takes the name, as in the engine;
		// the templates here carry no components to copy.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = new GameObject (original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		private bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public GameObject gameObject => this;
		public Renderer renderer => GetComponent<Renderer> ();
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public void SetActive (bool value) {
			active = value;
			Engine.Wake ();
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		// Like the engine's default, only objects active in the hierarchy are searched
		public T[] GetComponentsInChildren<T> () {
			if (!activeInHierarchy)
				return new T[0];
			return components.OfType<T> ().Concat (transform.children.SelectMany (child => child.gameObject.GetComponentsInChildren<T> ())).ToArray ();
		}

		public T GetComponentInChildren<T> () => GetComponentsInChildren<T> ().FirstOrDefault ();

		public static GameObject FindGameObjectWithTag (string tag) => Engine.scene.FirstOrDefault (go => go.tag == tag && go.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public AudioSource audio => GetComponent<AudioSource> ();
		public Renderer renderer => GetComponent<Renderer> ();
		public Camera camera => GetComponent<Camera> ();

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T[] GetComponentsInChildren<T> () => gameObject.GetComponentsInChildren<T> ();
		public T GetComponentInChildren<T> () => gameObject.GetComponentInChildren<T> ();
	}

	// Positions are world positions: moving a parent does not move its children here
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform> ();
		private Transform parentTransform;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform = value;
				value.children.Add (this);
			}
		}

		public void Rotate (float x, float y, float z) => rotation = rotation * Quaternion.Euler (x, y, z);

		// The degrees about x, y and z that Quaternion.Euler turns back into this rotation
		public Vector3 eulerAngles {
			get {
				Quaternion q = rotation;
				return new Vector3 ((float)Math.Asin (Math.Clamp (2 * (q.w * q.x - q.y * q.z), -1, 1)) * Mathf.Rad2Deg,
					(float)Math.Atan2 (2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y)) * Mathf.Rad2Deg,
					(float)Math.Atan2 (2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z)) * Mathf.Rad2Deg);
			}
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	// The engine finds Awake, Start, Update, FixedUpdate and the mouse messages by name (Engine.Send)
	public class MonoBehaviour : Behaviour {
		internal bool awake;
		internal bool started;
		private readonly List<Routine> routines = new List<Routine> ();

		private class Routine {
			public IEnumerator body;
			public float resumeAt;
		}

		public void StartCoroutine (IEnumerator body) {
			Routine routine = new Routine { body = body };
			routines.Add (routine);
			Advance (routine);
		}

		// As in the engine, only coroutines started by their method's name stop by name; none here is.
		public void StopCoroutine (string methodName) { }

		public void StopAllCoroutines () => routines.Clear ();

		internal void ResumeCoroutines () {
			foreach (Routine routine in routines.ToList ())
				if (routines.Contains (routine) && Time.time >= routine.resumeAt)
					Advance (routine);
		}

		private void Advance (Routine routine) {
			if (!routine.body.MoveNext ()) {
				routines.Remove (routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
