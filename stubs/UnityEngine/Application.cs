// Stand-in for the Unity engine: time, input, saved settings, screen, application and scenes. A
// plain replacement written from the game's scripts, not the engine itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		public static float timeScale = 1f;
		/// <summary>
		/// Each frame is a fixed 0.02 s, scaled by timeScale.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	/// <summary>
	/// The host sets what is held each frame.
	/// </summary>
	public static class Input {
		public static readonly HashSet<string> buttons = new HashSet<string>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> heldBefore = new HashSet<string>();

		public static bool GetKey(string name) { return buttons.Contains(name); }
		/// <summary>
		/// True on the first frame that the button is held.
		/// </summary>
		public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName) && !heldBefore.Contains(buttonName); }
		public static float GetAxisRaw(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0f; }

		internal static void EndFrame() {
			heldBefore = new HashSet<string>(buttons);
		}
	}

	/// <summary>
	/// Whole numbers by key, kept in a plain file of key=value lines.
	/// </summary>
	public static class PlayerPrefs {
		static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityEngine", "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		/// <summary>
		/// The file; setting it drops what was read from the old one.
		/// </summary>
		public static string path {
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static int GetInt(string key) { return Values.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void Save() {
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Screen {
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;
		public static bool fullScreen { get; private set; }

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Application {
		/// <summary>
		/// The host runs frames while this holds.
		/// </summary>
		public static bool isPlaying = true;

		/// <summary>
		/// Stops the frames; the saved settings are written, as the engine does on quitting.
		/// </summary>
		public static void Quit() {
			isPlaying = false;
			PlayerPrefs.Save();
		}
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		internal static string pending;
		static Scene active;
		/// <summary>
		/// The host's part: builds the objects of a scene once it is loaded.
		/// </summary>
		public static Action<Scene> sceneLoaded;

		public static Scene GetActiveScene() { return active; }

		/// <summary>
		/// At the frame's end every running object goes and the scene changes.
		/// </summary>
		public static void LoadScene(string sceneName) {
			pending = sceneName;
		}

		internal static void Activate() {
			active = new Scene { name = pending };
			pending = null;
			sceneLoaded?.Invoke(active);
		}
	}
}
