/*
 * Builds in code the objects of each scene when SceneManager reports it loaded, and gives the host
 * helpers to load a scene and to set held input. Load makes Build the sceneLoaded handler and runs
 * one Engine.Frame. Build picks a builder by scene name, and each builder wires live objects to
 * templates made with prefab: true, which stay out of the running scene until a script copies
 * them. Sprites and clips are placeholders named by a prefix and an index, so Sprites("title", 2)
 * gives title0 and title1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds each scene's objects in code, as the scene and its prefabs would, with
/// blank placeholder sprites and silent clips. Templates (prefabs) stay out of the running scene.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Layer numbers; masks are made from them with 1 &lt;&lt; layer, so GroundLayer 8 becomes the
	/// mask 256 that the players and foes get.
	/// </summary>
	public const int GroundLayer = 8;
	public const int WallLayer = 9;
	public const int PlayerLayer = 10;
	public const int EnemyLayer = 11;

	/// <summary>
	/// Loads the scene at the end of one frame, as the engine does.
	/// </summary>
	public static void Load(string sceneName) {
		// Assignment, not +=, so Build replaces any handler set before.
		SceneManager.sceneLoaded = Build;
		SceneManager.LoadScene(sceneName);
		Engine.Frame();
	}

	/// <summary>
	/// Holds these buttons, and Axis=value axes, from the next frame on; nothing else is held.
	/// </summary>
	public static void Hold(IEnumerable<string> held) {
		// Both sets are cleared first, so anything not listed is released; an empty list releases
		// everything.
		Input.buttons.Clear();
		Input.axes.Clear();
		foreach (string name in held) {
			// An entry with exactly one '=' is an axis, so "Key_RightLeft_Player1=1" sets that
			// axis to 1; an entry with no '=' or with two is taken whole as a button name.
			string[] axis = name.Split('=');
			if (axis.Length == 2) {
				// Invariant culture, so "0.5" reads as a half on any host locale; a value that is
				// not a number throws FormatException.
				Input.axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
			} else {
				Input.buttons.Add(name);
			}
		}
	}

	static void Build(Scene scene) {
		switch (scene.name) {
		case "GameTitle": Title(); break;
		case "StageTitle1": StageTitle(); break;
		case "Stage1": Stage(); break;
		case "Ending": End(); break;
		}
	}

	static void Title() {
		Make("Title").AddComponent<MainLoadScript>();
		GameObject record = Make("Record");
		record.AddComponent<Text>();
		record.AddComponent<Record>();
	}

	static void StageTitle() {
		// The card is a template that Map holds in titleObj, with sprites title0 and title1.
		GameObject card = Make("title", prefab: true);
		card.AddComponent<SpriteRenderer>();
		card.AddComponent<title>().spNo = Sprites("title", 2);
		Map map = Make("Map").AddComponent<Map>();
		map.stageNo = 1;
		map.titleObj = card;
		map.NextStage = "Stage1";
	}

	static void End() {
		// Serifu and Staff are templates held by the live Ending picture, which gets sprites
		// ending0 to ending2 and names GameTitle as the next scene.
		GameObject serifu = Make("Serifu", prefab: true);
		serifu.AddComponent<SpriteRenderer>();
		serifu.AddComponent<Serifu>().spNo = Sprites("serifu", 4);
		GameObject staff = Make("Staff", prefab: true);
		staff.AddComponent<SpriteRenderer>();
		staff.AddComponent<Staff>();
		GameObject picture = Make("Ending");
		picture.AddComponent<SpriteRenderer>();
		Ending ending = picture.AddComponent<Ending>();
		ending.EndNo = Sprites("ending", 3);
		ending.ObjSerifu = serifu;
		ending.objStaff = staff;
		ending.NextStage = "GameTitle";
	}

	static void Stage() {
		// The HUD and number displays are parented to this camera, and a Transform moves its
		// children by the same step as itself, so they travel with it.
		GameObject camera = Make("Main Camera");
		camera.AddComponent<Camera>();
		CameraMove follow = camera.AddComponent<CameraMove>();
		follow.targetObj = Player(1, -2);
		follow.targetObj2 = Player(2, 2);
		Hud(follow.targetObj, -6, camera);
		Hud(follow.targetObj2, 3, camera);
		// Stage, Score and Credit each get seven digits, all made at (0, 4.5) and then parented to
		// the camera, which leaves their position as it is.
		foreach (string number in new[] { "Stage", "Score", "Credit" }) {
			Digits(Make(number, 0, 4.5f), 7).transform.parent = camera.transform;
		}
		GameObject text = Make("ScoreText", 0, -4.8f);
		text.AddComponent<Text>();
		text.AddComponent<TextSample>();

		// Ground, two floors, and the borders: left and right are the foes' walls.
		Block("Ground", 0, -5.5f, 14, 3, "Ground", GroundLayer);
		// Block makes every box a trigger unless its tag is Ground, so the ground and both floors
		// are solid and all four borders are triggers.
		Block("Floor", -3.5f, -2.1f, 4, 0.2f, "Ground", GroundLayer);
		Block("Floor", 3.5f, -2.1f, 4, 0.2f, "Ground", GroundLayer);
		Block("BorderL", -7.3f, 3, 1.6f, 30, "BorderLR", WallLayer).AddComponent<BoundBorder>();
		Block("BorderR", 7.3f, 3, 1.6f, 30, "BorderLR", WallLayer).AddComponent<BoundBorder>();
		Block("BorderTop", 0, 11, 16, 1, "BorderTB", 0).AddComponent<BoundBorder>();
		Block("BorderBottom", 0, -5, 16, 0.6f, "BorderTB", 0).AddComponent<BoundBorder>();

		GameObject meteor = Meteor();
		GameObject[] foes = {
			Foe(typeof(EnemyZako00), "run_z00", meteor),
			Foe(typeof(EnemyZako1), "run_z0", meteor),
			Foe(typeof(EnemyZako2), "run_z2", meteor),
			Foe(typeof(EnemyZako3), "run_z3", meteor),
			Foe(typeof(EnemyZakoMiko), "run_Miko", meteor),
		};
		// Eight spawners alternate sides: x is -5 for even i and 5 for odd i, and timeLife climbs
		// by 2.5 s, so i = 3 gives x 5 and 10 s, and the last spawner gets 20 s.
		for (int i = 0; i < 8; i++) {
			CallEnemy call = Make("CallEnemy", -5 + 10 * (i % 2), 3).AddComponent<CallEnemy>();
			call.EnemyPrefab = foes;
			call.timeLife = 2.5f * (i + 1);
		}
		Boss(typeof(EnemyBoss1), "run_Boss1", 4, 2);

		GameObject gamesObj = Make("Games");
		gamesObj.AddComponent<AudioSource>();
		Games games = gamesObj.AddComponent<Games>();
		games.NextScene = "Ending";
		games.StageNumber = "1";
		games.SetHenchCnt = 5;
		games.SetBossCnt = 1;
		games.EnemyLevel = foes.Length;
		games.parentObj = camera;
		// InfHench, InfBoss, Clear, Continue and GameOver are all templates; InfHench and Continue
		// carry digits of their own.
		games.infHench = Digits(Make("InfHench", prefab: true), 2);
		games.infBoss = Make("InfBoss", prefab: true);
		games.infBoss.AddComponent<SpriteRenderer>();
		games.infBoss.AddComponent<BossLife>();
		games.ClearPrefab = Make("Clear", prefab: true);
		games.ClearPrefab.AddComponent<SpriteRenderer>();
		games.ContinuePrefab = Digits(Make("Continue", prefab: true), 1);
		games.ContinuePrefab.AddComponent<CountDown>().gameoverPrefab = Make("GameOver", prefab: true);
		// Each sign is made live but is parented under the Continue template, so InScene, which
		// looks at the root, keeps it out of the scene, and Instantiate copies it along with the
		// template; its targetObj keeps pointing at the live player.
		foreach (GameObject player in new[] { follow.targetObj, follow.targetObj2 }) {
			GameObject sign = Make("Continue" + player.name, player.transform.position.x, 0);
			sign.transform.parent = games.ContinuePrefab.transform;
			sign.AddComponent<SpriteRenderer>();
			Continue cont = sign.AddComponent<Continue>();
			cont.spNo = Sprites("continue", 2);
			cont.targetObj = player;
		}
	}

	static GameObject Player(int no, float x) {
		GameObject player = Body(Make("Player" + no, x, -3.65f, tag: "Player", layer: PlayerLayer), 0.35f, false, 2.5f);
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		MyCtrl ctrl = player.AddComponent<MyCtrl>();
		ctrl.PlayerNo = no;
		ctrl.groundLayer = 1 << GroundLayer;
		ctrl.DiePrefab = Effect("Die", 5);
		ctrl.maxPrefab = Effect("Max", 1);
		ctrl.shotPrefab = new[] { Shot<WeaponNomal>("Shot") };
		ctrl.nigiriPrefab = Shot<WeaponNigiri>("Nigiri");
		ctrl.SE = Clips("player", 5);
		return player;
	}

	static void Hud(GameObject player, float x, GameObject camera) {
		// One icon per life, from 1 to MainGameCtrl.Max_Life, set 0.5 apart from x + 0.5, so for x
		// -6 they sit at -5.5, -5 and on at y 4; HPNo is that 1-based index.
		for (int i = 1; i <= MainGameCtrl.Max_Life; i++) {
			GameObject icon = Make(player.name + "HP" + i, x + 0.5f * i, 4);
			icon.transform.parent = camera.transform;
			icon.AddComponent<SpriteRenderer>();
			HP hp = icon.AddComponent<HP>();
			hp.targetObj = player;
			hp.HPNo = i;
			hp.FullHP = new Sprite("hp_full");
			hp.EmptyHP = new Sprite("hp_empty");
		}
		GameObject bar = Make(player.name + "Houhi", x + 0.5f, 3.5f);
		bar.transform.parent = camera.transform;
		bar.AddComponent<SpriteRenderer>();
		Houhi houhi = bar.AddComponent<Houhi>();
		houhi.targetObj = player;
		houhi.FullHe = new Sprite("he_full");
		houhi.EmptyHe = new Sprite("he_empty");
	}

	/// <summary>
	/// A foot soldier's template: it starts in its run state.
	/// </summary>
	public static GameObject Foe(Type type, string run, GameObject meteor) {
		// A template tagged Enemy on EnemyLayer, with its colliders from Fighter and its attack
		// templates from Arm.
		GameObject foe = Fighter(Make(type.Name, prefab: true, tag: "Enemy", layer: EnemyLayer), run);
		// type must derive from EnemyMaster, or the cast throws InvalidCastException.
		EnemyMaster enemy = (EnemyMaster)Arm(foe.AddComponent(type));
		enemy.groundLayer = 1 << GroundLayer;
		enemy.WallLayer = 1 << WallLayer;
		enemy.PlayerLayer = 1 << PlayerLayer;
		enemy.EnemyLayer = 1 << EnemyLayer;
		enemy.piyoObj = Effect("Piyo", 0.3f);
		enemy.MeteorPrefab = meteor;
		enemy.SE = Clips(type.Name, 3);
		return foe;
	}

	/// <summary>
	/// A boss in the running scene, in its run state.
	/// </summary>
	public static GameObject Boss(Type type, string run, float x, float y) {
		// Unlike Foe, this is a live object placed at (x, y) and tagged EnemyBoss, so
		// FindGameObjectsWithTag("Enemy") does not count it.
		GameObject boss = Fighter(Make(type.Name, x, y, tag: "EnemyBoss", layer: EnemyLayer), run);
		BossMaster master = (BossMaster)Arm(boss.AddComponent(type));
		// Set before the first frame, so any HP the script gives itself in Start replaces this
		// one.
		master.HP = 100;
		master.groundLayer = 1 << GroundLayer;
		master.WallLayer = 1 << WallLayer;
		master.PlayerLayer = 1 << PlayerLayer;
		master.SE = Clips(type.Name, 5);
		return boss;
	}

	// Each attack template (AtcPrefab, AtcPrefab2, ...) gets a shot of its own.
	static Component Arm(Component fighter) {
		// GetFields lists public fields only; each one whose name starts with AtcPrefab gets a
		// template named after the field, so AtcPrefab2 gets one named AtcPrefab2. SetValue throws
		// ArgumentException if the field cannot hold a GameObject.
		foreach (FieldInfo field in fighter.GetType().GetFields().Where(f => f.Name.StartsWith("AtcPrefab"))) {
			field.SetValue(fighter, EnemyShot(field.Name));
		}
		return fighter;
	}

	// A body whose circle turns trigger when it is down or jumping, on feet that stay solid.
	static GameObject Fighter(GameObject fighter, string run) {
		Body(fighter, 0.35f, false, 1);
		fighter.AddComponent<BoxCollider2D>().size = new Vector2(0.35f, 0.7f);
		fighter.AddComponent<Animator>().Play("Base Layer." + run);
		fighter.AddComponent<AudioSource>();
		return fighter;
	}

	/// <summary>
	/// A foe's shot: it flies unless its maker gives it gravity, and goes after 5 s.
	/// </summary>
	public static GameObject EnemyShot(string name) {
		GameObject shot = Body(Make(name, prefab: true, tag: "Enemy_AT"), 0.2f, true, 0);
		shot.AddComponent<EffectMaster>().DESTROYTIME = 5;
		return shot;
	}

	static GameObject Shot<T>(string name) where T : WeaponMaster, new() {
		GameObject shot = Body(Make(name, prefab: true, tag: "Tama"), 0.3f, true, 0);
		shot.AddComponent<T>();
		return shot;
	}

	static GameObject Meteor() {
		GameObject meteor = Body(Make("Meteor", prefab: true, tag: "Meteor"), 0.35f, true, 0);
		scMeteor sc = meteor.AddComponent<scMeteor>();
		sc.kemuriObj = Effect("Kemuri", 0.3f);
		sc.bakuhaObj = Effect("Bakuha", 0.5f);
		sc.comboObj = Digits(Effect("Combo", 1), 2);
		sc.ItemPrefab = new[] { Item<ItemBubuzara>(), Item<ItemImo>(), Item<ItemKoban>(), Item<ItemNinniku>(), Item<ItemPman>(), Item<ItemKoban>() };
		return meteor;
	}

	static GameObject Item<T>() where T : MonoBehaviour, new() {
		GameObject item = Make(typeof(T).Name, prefab: true, tag: "Item");
		CircleCollider2D cd = item.AddComponent<CircleCollider2D>();
		cd.radius = 0.3f;
		cd.isTrigger = true;
		item.AddComponent<SpriteRenderer>();
		item.AddComponent<T>();
		return item;
	}

	static GameObject Effect(string name, float seconds) {
		GameObject effect = Make(name, prefab: true);
		effect.AddComponent<SpriteRenderer>();
		effect.AddComponent<EffectMaster>().DESTROYTIME = seconds;
		return effect;
	}

	/// <summary>
	/// A SendNum drawn by one SuujiUI a digit, the rightmost first.
	/// </summary>
	static GameObject Digits(GameObject number, int count) {
		number.AddComponent<SendNum>();
		Sprite[] sprites = Sprites("number", 10);
		for (int i = 1; i <= count; i++) {
			// Digit i sits 0.3 * i to the left of the number, so a number at x 0 with 7 digits
			// puts digit 1 at -0.3 and digit 7 at -2.1, which makes digit 1 the rightmost.
			GameObject digit = Make(number.name + "Digit" + i, number.transform.position.x - 0.3f * i, number.transform.position.y);
			digit.transform.parent = number.transform;
			digit.AddComponent<SpriteRenderer>();
			SuujiUI suuji = digit.AddComponent<SuujiUI>();
			suuji.digit = i;
			suuji.spNo = sprites;
		}
		return number;
	}

	static GameObject Block(string name, float x, float y, float width, float height, string tag, int layer) {
		GameObject block = Make(name, x, y, tag: tag, layer: layer);
		BoxCollider2D box = block.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = tag != "Ground";
		return block;
	}

	static GameObject Body(GameObject body, float radius, bool trigger, float gravity) {
		// Every body gets a Rigidbody2D, one circle collider and a SpriteRenderer; gravity 0 keeps
		// shots and meteors from falling.
		body.AddComponent<Rigidbody2D>().gravityScale = gravity;
		CircleCollider2D cd = body.AddComponent<CircleCollider2D>();
		cd.radius = radius;
		cd.isTrigger = trigger;
		body.AddComponent<SpriteRenderer>();
		return body;
	}

	static GameObject Make(string name, float x = 0, float y = 0, bool prefab = false, string tag = "Untagged", int layer = 0) {
		// The constructor registers every object, template or not, in Engine.objects; prefab only
		// decides whether the object counts as in the scene.
		GameObject made = new GameObject(name, prefab) { tag = tag, layer = layer };
		made.transform.position = new Vector3(x, y, 0);
		return made;
	}

	static Sprite[] Sprites(string name, int count) {
		return Enumerable.Range(0, count).Select(i => new Sprite(name + i)).ToArray();
	}

	static AudioClip[] Clips(string name, int count) {
		return Enumerable.Range(0, count).Select(i => new AudioClip(name + i)).ToArray();
	}
}
