using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the game's first state, on a seeded Random and its own records file.
/// </summary>
public abstract class Play : IDisposable {

	protected static GameObject[] Foes;
	static readonly (FieldInfo, object)[] FirstState = typeof(MainGameCtrl).GetFields(BindingFlags.Public | BindingFlags.Static)
		.Where(f => !f.IsLiteral).Select(f => (f, f.GetValue(null))).ToArray();

	protected Play() {
		foreach ((FieldInfo field, object value) in FirstState) {
			field.SetValue(null, value);
		}
		Time.timeScale = 1;
		Application.isPlaying = true;
		UnityEngine.Random.InitState(1);
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
	}

	// The test's scene runs its last frame with nothing held, before its records file goes.
	public void Dispose() {
		Run(0);
		Scenes.Load("");
		File.Delete(PlayerPrefs.path);
	}

	/// <summary>
	/// Loads the scene and runs its first frame, so its scripts have started.
	/// </summary>
	protected static void Load(string scene) {
		Scenes.Load(scene);
		Run(0.02f);
	}

	protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

	/// <summary>
	/// Stage1 with both players in, as LoadMain2P leaves them, after its 1 s start; quiet takes out
	/// the spawners and the boss.
	/// </summary>
	protected static void Stage(int lives1 = 4, int lives2 = 4, bool quiet = true) {
		MainGameCtrl.Player1_Life = lives1;
		MainGameCtrl.Player2_Life = lives2;
		MainGameCtrl.Player1_HeSpeed = MainGameCtrl.Player2_HeSpeed = MainGameCtrl.DefHeSpeed;
		MainGameCtrl.Player1_HePower = MainGameCtrl.Player2_HePower = MainGameCtrl.DefHePower;
		Load("Stage1");
		Foes = Find("CallEnemy").GetComponent<CallEnemy>().EnemyPrefab;
		for (GameObject o; quiet && (o = Find("CallEnemy") ?? Find("EnemyBoss1")) != null; o.name = "") {
			UnityEngine.Object.Destroy(o);
		}
		Run(1);
	}

	protected static GameObject Put(GameObject template, float x, float y) {
		return UnityEngine.Object.Instantiate(template, new Vector3(x, y, 0), Quaternion.identity);
	}

	protected static GameObject Spawn<T>(float x, float y = -3.65f) {
		return Put(Foes.First(f => f.GetComponent<T>() != null), x, y);
	}

	protected static GameObject MeteorPrefab { get { return Foes[0].GetComponent<EnemyMaster>().MeteorPrefab; } }

	/// <summary>
	/// Runs frames for the given seconds with these buttons held (Axis=value for an axis).
	/// </summary>
	protected static void Run(float seconds, params string[] held) {
		Scenes.Hold(held);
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

	protected static MyCtrl P(int no) {
		return Get<MyCtrl>("Player" + no);
	}

	/// <summary>
	/// Calls the attack events by name, as the animation would, and gives each new shot's velocity
	/// as "x,y", to a tenth.
	/// </summary>
	protected static string Fire(GameObject fighter, string events) {
		GameObject[] before = GameObject.FindGameObjectsWithTag("Enemy_AT");
		foreach (string e in events.Split(' ')) {
			fighter.SendMessage(e);
		}
		return string.Join(" ", GameObject.FindGameObjectsWithTag("Enemy_AT").Except(before).Select(Velocity)
			.Select(v => string.Format(CultureInfo.InvariantCulture, "{0},{1}", Math.Round(v.x, 1) + 0, Math.Round(v.y, 1) + 0)));
	}

	/// <summary>
	/// Whether the fighter turns, jumps or drops within the frames given.
	/// </summary>
	protected static bool Reacts(GameObject fighter, int frames) {
		Func<string> state = () => fighter.transform.localScale.x + " " + fighter.transform.position.y + " " + fighter.GetComponent<CircleCollider2D>().isTrigger;
		string before = state();
		for (int i = 0; i < frames; i++) {
			Run(0.02f);
			if (state() != before) {
				return true;
			}
		}
		return false;
	}

	protected static Vector2 Velocity(GameObject o) {
		return o.GetComponent<Rigidbody2D>().velocity;
	}
}
