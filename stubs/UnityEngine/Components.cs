// Stand-in for the Unity engine (the host, which is not rebuilt): the built-in components that the
// game's scripts call. Nothing is drawn or heard: players record what they were asked to play.
using System.Collections.Generic;

namespace UnityEngine {

	public class Camera : Behaviour {
		public float orthographicSize = 60;
		public int pixelWidth = 1280, pixelHeight = 720;

		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		/// <summary>Maps screen pixels onto the orthographic view; pixel 0,0 is its bottom-left corner.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(
			transform.position.x + (position.x * 2 / pixelWidth - 1) * orthographicSize * pixelWidth / pixelHeight,
			transform.position.y + (position.y * 2 / pixelHeight - 1) * orthographicSize,
			transform.position.z + position.z);
	}

	/// <summary>A box of size around its object's position, in x and y; any overlap is a trigger.</summary>
	public class Collider : Component {
		public bool enabled = true;
		public Vector3 size;
	}

	public class Animator : Behaviour {
		public string playing;

		public void Play(string stateName, int layer, float normalizedTime) {
			playing = stateName;
		}
	}

	public class Animation : Behaviour {
		public string playing;

		public void Play(string animation) {
			playing = animation;
		}
	}

	public class AudioSource : Behaviour {
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip) => played.Add(clip);
		public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public bool enabled = true;
		public Color color = new Color { a = 1 };
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class GUIText : Component {
	}
}
