// Stand-in for the Unity engine's plain components: Camera, Animator, AudioSource with a blank
// AudioClip, SpriteRenderer, the UI Text, and 2D physics (Rigidbody2D, BoxCollider2D).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Camera : Behaviour {

		public Color backgroundColor;

		/// <summary>The camera of the object tagged MainCamera.</summary>
		public static Camera main => Engine.Objects.FirstOrDefault(o => o.tag == "MainCamera")?.GetComponent<Camera>();
	}

	/// <summary>Keeps the bools set; there are no animations to play here.</summary>
	public class Animator : Behaviour {

		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) => bools[name] = value;

		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
	}

	/// <summary>A blank placeholder for a sound.</summary>
	public class AudioClip : Object { }

	/// <summary>Plays nothing aloud: keeps whether it plays, and its volume clamped to 0-1.</summary>
	public class AudioSource : Behaviour {

		float _volume = 1f;
		public AudioClip clip;
		public bool playOnAwake = true;

		public float volume { get => _volume; set => _volume = Math.Clamp(value, 0f, 1f); }
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;

		internal override void Begin() {
			if (playOnAwake && clip != null) Play();
		}
	}

	public class SpriteRenderer : Component {
		public Color color = new Color(1, 1, 1, 1);
		public string sortingLayerName = "Default";
	}

	public enum ForceMode2D { Force, Impulse }

	/// <summary>Mass 1: an impulse adds to the velocity, a force adds force × step.</summary>
	public class Rigidbody2D : Component {

		public bool isKinematic;
		public float gravityScale = 1f;
		public Vector2 velocity;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) {
			float k = mode == ForceMode2D.Impulse ? 1f : Time.deltaTime;
			velocity.x += force.x * k;
			velocity.y += force.y * k;
		}
	}

	public class Collider2D : Behaviour { }

	/// <summary>A box of size × |scale| round the object's position.</summary>
	public class BoxCollider2D : Collider2D {

		public Vector2 size = new Vector2(1, 1);

		internal bool Overlaps(BoxCollider2D other) {
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs(a.x - b.x) * 2 < size.x * Math.Abs(transform.localScale.x) + other.size.x * Math.Abs(other.transform.localScale.x)
				&& Math.Abs(a.y - b.y) * 2 < size.y * Math.Abs(transform.localScale.y) + other.size.y * Math.Abs(other.transform.localScale.y);
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}
}
