using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the game's first state, on a seeded Random and its own records file.
/// </summary>
public abstract class Play : IDisposable {

	protected Play() {
		typeof(MainGameCtrl).TypeInitializer.Invoke(null, null);
		Input.buttons.Clear();
		Input.axes.Clear();
		Time.timeScale = 1;
		Application.isPlaying = true;
		UnityEngine.Random.InitState(1);
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
	}

	public void Dispose() {
		File.Delete(PlayerPrefs.path);
	}

	/// <summary>
	/// Loads the scene and runs its first frame, so its scripts have started.
	/// </summary>
	protected static void Load(string scene) {
		Scenes.Load(scene);
		Engine.Frame();
	}

	/// <summary>
	/// Runs frames for the given seconds with these buttons held (Axis=value for an axis).
	/// </summary>
	protected static void Run(float seconds, params string[] held) {
		Input.buttons.Clear();
		Input.axes.Clear();
		foreach (string h in held) {
			string[] axis = h.Split('=');
			if (axis.Length == 2) {
				Input.axes[axis[0]] = float.Parse(axis[1]);
			} else {
				Input.buttons.Add(h);
			}
		}
		for (int i = 0; i < Math.Round(seconds / 0.02f); i++) {
			Engine.Frame();
		}
	}

	protected static GameObject Find(string name) {
		return GameObject.Find(name);
	}

	protected static T Get<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}
}
