// Stand-in for the Unity engine: sprites, camera, animator, sound and UI text. A plain replacement
// written from the game's scripts; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// A blank placeholder for a picture.
	/// </summary>
	public class Sprite : Object {
		public Sprite(string name) {
			this.name = name;
		}
	}

	/// <summary>
	/// A silent placeholder for a sound.
	/// </summary>
	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		internal bool seen;
		// Looked up again once its scene is gone.
		static Camera camera;

		/// <summary>
		/// Enabled and inside the view of the camera on "Main Camera".
		/// </summary>
		public bool isVisible {
			get {
				if (!camera) {
					GameObject main = GameObject.Find("Main Camera");
					camera = main ? main.GetComponent<Camera>() : null;
				}
				if (!enabled || !camera) {
					return false;
				}
				Vector3 p = camera.WorldToScreenPoint(transform.position);
				return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
			}
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	/// <summary>
	/// Orthographic, 5 units from the centre to the top of the screen.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		public Vector3 WorldToScreenPoint(Vector3 position) {
			float halfWidth = orthographicSize * Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x + halfWidth) / (2 * halfWidth) * Screen.width,
				(position.y - c.y + orthographicSize) / (2 * orthographicSize) * Screen.height, position.z - c.z);
		}
	}

	public struct AnimatorStateInfo {
		public int fullPathHash;
	}

	/// <summary>
	/// Keeps the parameters the scripts set, for the host to read; the host plays the states and
	/// calls the animation events.
	/// </summary>
	public class Animator : Behaviour {
		int state;
		Dictionary<string, int> parameters;

		Dictionary<string, int> Parameters { get { return parameters ?? (parameters = new Dictionary<string, int>()); } }

		public static int StringToHash(string name) {
			int hash = unchecked((int)2166136261);
			foreach (char c in name) {
				hash = unchecked((hash ^ c) * 16777619);
			}
			return hash;
		}

		public void Play(string stateName) { state = StringToHash(stateName); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { fullPathHash = state }; }
		public void SetTrigger(string name) { Parameters[name] = 1; }
		public void SetBool(string name, bool value) { Parameters[name] = value ? 1 : 0; }
		public void SetInteger(string name, int value) { Parameters[name] = value; }
		public bool GetBool(string name) { return GetInteger(name) != 0; }
		public int GetInteger(string name) { return Parameters.TryGetValue(name, out int value) ? value : 0; }
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;
		/// <summary>
		/// The clip that PlayOneShot played last.
		/// </summary>
		public AudioClip lastPlayed;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}
}

namespace UnityEngine.Audio {

	// The scripts name this namespace and use nothing in it.
	class AudioMixer {
	}
}
