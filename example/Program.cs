using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part on the engine's stand-in: starts at GameTitle, then reads one line at a time.
// "N [Button ...] [Axis=value ...]" holds those for N frames; "send Object Method" calls the method
// as a UI button or an animation event would. It prints a line at each scene change and once a
// second of game time, and stops at the end of its input or on Application.Quit.
Scenes.Load("GameTitle");
Action<Scene> build = SceneManager.sceneLoaded;
int frames = 0, startFrame = 1;
// The line for a new scene comes after its first frame, once its scripts have started.
SceneManager.sceneLoaded = scene => { build(scene); startFrame = frames + 2; };
Step();
string line;
while (Application.isPlaying && (line = Console.ReadLine()) != null) {
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 3 && words[0] == "send") {
		GameObject target = GameObject.Find(words[1]);
		if (target) {
			target.SendMessage(words[2]);
		} else {
			Console.WriteLine("no object " + words[1]);
		}
		continue;
	}
	if (words.Length == 0 || !int.TryParse(words[0], out int count)) {
		continue;
	}
	Scenes.Hold(words.Skip(1));
	for (int i = 0; i < count && Application.isPlaying; i++) {
		Step();
	}
}
if (Application.isPlaying) {
	Application.Quit();
}

void Step() {
	Engine.Frame();
	if (++frames == startFrame || frames % 50 == 0) {
		Report();
	}
}

static void Report() {
	string line = "[" + SceneManager.GetActiveScene().name + "] mode " + MainGameCtrl.GameMode + " score " + MainGameCtrl.GameScore + " credit " + MainGameCtrl.Credit;
	foreach (string name in new[] { "Player1", "Player2" }) {
		GameObject player = GameObject.Find(name);
		if (player) {
			MyCtrl ctrl = player.GetComponent<MyCtrl>();
			Vector3 at = player.transform.position;
			line += " " + name + " life " + ctrl.MyLife + " gauge " + (int)ctrl.HeGauge + " at " + at.x.ToString("0.0") + "," + at.y.ToString("0.0");
		}
	}
	// The words on the screen: the UI Text of the title (Record) or of the stage (ScoreText).
	string texts = string.Concat(new[] { "Record", "ScoreText" }.Select(GameObject.Find).Where(o => o).Select(o => " text " + o.GetComponent<Text>().text));
	Console.WriteLine(line + " kills " + MainGameCtrl.KillEnemyCnt + " boss " + MainGameCtrl.KillBossCnt + " combo " + MainGameCtrl.ComboCnt + " foes " + MainGameCtrl.EnemyCnt + texts);
}
