// A plain stand-in for the Unity engine's components and assets that src/ calls. Nothing is drawn
// or heard: a played sound is printed, and the host prints what is shown.
using System;

namespace UnityEngine {

	public class Material {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public Material material = new Material ();
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class Sprite : Object { }

	public class Font : Object { }

	public class AudioClip : Object { }

	public class TextMesh : Component {
		public string text = "";
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play () => Console.WriteLine ("sound: " + clip.name);
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D { }
}
