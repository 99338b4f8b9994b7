/*
 * Checks foot soldiers in the Stage scene. The tests cover player shots against foes and against
 * foe shots, and the spawners. They cover being downed and getting up, and kicks that turn a
 * downed foe into a meteor. They also cover each type's walking and firing, chasing and turning at
 * walls, reactions to foes and bumps, and which player a foe targets.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FoeTests : Play {

	[Fact]
	public void ShotsHurtFoesCancelEnemyShotsAndGoOffScreen() {
		Stage();
		GameObject foe = Spawn<EnemyZako2>(0), shot = P(1).shotPrefab[0];
		Run(0.04f);
		GameObject hit = Put(shot, foe.transform.position.x, foe.transform.position.y);
		Run(0.04f);
		// EnemyZako2 starts at 2 HP, so one hit leaves 1, and the shot that hit it is gone.
		Assert.Equal(1, foe.GetComponent<EnemyMaster>().HP);
		Assert.True(hit == null);
		// A foe shot and a player shot put at the same point remove each other, and a shot put at
		// y 20, above the top border, is gone too.
		GameObject enemyShot = Put(Scenes.EnemyShot("Atc"), 3, 0), cancel = Put(shot, 3, 0), away = Put(shot, 0, 20);
		Run(0.04f);
		Assert.True(enemyShot == null && cancel == null && away == null);
	}

	[Fact]
	public void SpawnersMakeOneOfTheFirstEnemyLevelFoesUnlessTheStageIsClear() {
		Stage();
		Get<Games>("Games").EnemyLevel = 1;
		CallEnemy call = new GameObject("call").AddComponent<CallEnemy>();
		// With EnemyLevel 1 and the list reversed, only EnemyZakoMiko, last in the stage's list,
		// is expected to appear.
		call.EnemyPrefab = Foes.Reverse().ToArray();
		call.timeLife = 1;
		Run(0.98f);
		Assert.Null(Find("EnemyZakoMiko(Clone)"));
		Run(0.06f);
		Assert.Null(Find("call"));
		// The stage's own spawners are first due at 2.5 s, so this spawner's foe is the only
		// object tagged Enemy here; the boss is tagged EnemyBoss.
		Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
		Assert.NotNull(Find("EnemyZakoMiko(Clone)"));
		MainGameCtrl.flagClear = true;
		call = new GameObject("call").AddComponent<CallEnemy>();
		call.EnemyPrefab = Foes;
		call.timeLife = 0.1f;
		Run(0.5f);
		Assert.Null(Find("call"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
	}

	[Fact]
	public void DownedFoesAreStunnedGetUpAndAreRemovedWhenStuck() {
		Stage();
		GameObject foe = Spawn<EnemyZako00>(4);
		Run(0.04f);
		EnemyMaster e = foe.GetComponent<EnemyMaster>();
		e.HP = -2;
		// Once downed, HP -2 is expected to read 0, the collider to be a trigger and a Piyo copy
		// to appear.
		Run(0.32f);
		Assert.Equal(0, e.HP);
		Assert.True(e.cd.isTrigger);
		Assert.Equal(-2.85f, Find("Piyo(Clone)").transform.position.y, 2);
		Run(9.6f);
		Assert.Equal(0, e.HP);
		Run(0.1f);
		// The foe is still at 0 HP at 9.96 s and back at 1 by 10.06 s; by 16.16 s it is gone and
		// EnemyCnt is back to 0.
		Assert.Equal((1, 1), (e.HP, MainGameCtrl.EnemyCnt));
		Run(6.1f);
		Assert.True(foe == null);
		Assert.Equal(0, MainGameCtrl.EnemyCnt);
	}

	[Fact]
	public void AFoeDownedWhileWalkingLiesWhereItFell() {
		Stage();
		GameObject foe = Spawn<EnemyZako1>(3);
		Run(0.5f);
		Assert.Equal(2, Velocity(foe).x);
		float fell = foe.transform.position.x;
		foe.GetComponent<EnemyMaster>().HP = 0;
		Run(1);
		float lies = foe.transform.position.x;
		// The foe lies within 1 unit to the right of where it was downed, then stays there for 8.5
		// s.
		Assert.InRange(lies, fell, fell + 1);
		Run(8.5f);
		Assert.Equal(lies, foe.transform.position.x);
	}

	[Fact]
	public void KickingADownedFoeMakesAMeteorAndScores() {
		Stage();
		MainGameCtrl.ComboCnt = 2;
		GameObject foe = Spawn<EnemyZako00>(-1), next = Spawn<EnemyZako00>(0);
		Run(0.04f);
		foe.GetComponent<EnemyMaster>().HP = next.GetComponent<EnemyMaster>().HP = 0;
		// The extra argument uses the Name=value form that Scenes.Hold reads as an axis.
		Run(0.1f, "Key_RightLeft_Player1=1");
		Assert.True(foe == null);
		// The score is combo 2 times point 10, plus 70 * 5, which makes 370.
		Assert.Equal((1, 1, 2 * 10 + 70 * 5), (MainGameCtrl.KillEnemyCnt, MainGameCtrl.EnemyCnt, MainGameCtrl.GameScore));
		Vector2 v = Velocity(Find("Meteor(Clone)"));
		Assert.True(v.x > 10);
		Assert.Equal(15, Math.Sqrt(v.x * v.x + v.y * v.y), 3);
		Run(0.1f);
		Assert.True(next == null);
		Assert.Equal(2, MainGameCtrl.KillEnemyCnt);
		GameObject both = Spawn<EnemyZako00>(-5);
		Run(0.04f);
		both.GetComponent<EnemyMaster>().HP = 0;
		Run(0.04f);
		int meteors = GameObject.FindGameObjectsWithTag("Meteor").Length;
		P(1).transform.position = P(2).transform.position = both.transform.position;
		Run(0.02f);
		// Both players standing on the same downed foe still make only one meteor and one kill.
		Assert.Equal((3, meteors + 1), (MainGameCtrl.KillEnemyCnt, GameObject.FindGameObjectsWithTag("Meteor").Length));
	}

	/// <summary>
	/// Each row gives the HP, the point value, the walking speed after 0.5 s, the speed once forced
	/// to Idle, the attack flag (null for none), the animation events and the expected shots in the
	/// boss tests' pattern form.
	/// </summary>
	[Theory]
	[InlineData(typeof(EnemyZako00), 1, 10, 0f, 0f, null, "", "")]
	[InlineData(typeof(EnemyZako1), 1, 10, 2f, 0f, "Atack", "NomalAtack", "0,0")]
	[InlineData(typeof(EnemyZako2), 2, 20, 2.8f, 0.1f, "Atack", "ShotFront ShotUp ShotDown", "5,0 5,-3 5,3")]
	[InlineData(typeof(EnemyZako3), 2, 30, 2.8f, 0f, "Atack2", "MajicWide MajicFire", "0,0 6,r 6,r")]
	[InlineData(typeof(EnemyZakoMiko), 2, 30, 2.8f, 0f, "Atack", "Atack3 Atack", "5,0 14,-1")]
	public void FootSoldiersWalkAimAndFire(Type type, int hp, int point, float walk, float firing, string trigger, string events, string shots) {
		Stage();
		P(2).transform.position = new Vector3(5.5f, -3.65f, 0);
		GameObject foe = Put(Foes.First(f => f.name == type.Name), -0.5f, -3.65f);
		Run(0.5f);
		EnemyMaster e = foe.GetComponent<EnemyMaster>();
		Assert.Equal((hp, point, 1), (e.HP, e.Point, MainGameCtrl.EnemyCnt));
		Assert.Equal((-1.5f, walk), (foe.transform.localScale.x, Velocity(foe).x));
		Assert.Matches("^" + shots.Replace("r", @"-?[\d.]+") + "$", Fire(foe, events));
		Run(0.6f);
		Assert.True(trigger == null || foe.GetComponent<Animator>().GetBool(trigger));
		foe.GetComponent<Animator>().Play("Base Layer.Idle");
		Run(0.04f);
		Assert.Equal(firing, Velocity(foe).x);
	}

	[Fact]
	public void FoesChaseOnTheirTicksAndTurnAtWalls() {
		Stage();
		P(2).transform.position = new Vector3(5.5f, -3.65f, 0);
		GameObject chaser = Spawn<EnemyZako1>(0), walker = Spawn<EnemyZako3>(-4.5f);
		Run(0.04f);
		// Walking left at 2.8 for 0.7 s from x -4.5 takes the walker to about -6.5, the inner edge
		// of the left border, which sits 0.8 wide on either side of -7.3.
		chaser.GetComponent<EnemyMaster>().Wizdom = 4;
		walker.GetComponent<EnemyMaster>().flagMuki = -1;
		Run(0.7f);
		Assert.Equal(-1.5f, walker.transform.localScale.x);
		Run(1.2f);
		Assert.Equal(-1.5f, chaser.transform.localScale.x);
		Run(0.2f);
		Assert.Equal(1.5f, chaser.transform.localScale.x);
	}

	[Fact]
	public void FoesReactToFoesAheadAndToBumps() {
		Stage();
		GameObject foe = Spawn<EnemyZako2>(-4.5f), ahead = Spawn<EnemyZako00>(-1.5f), bumped = Spawn<EnemyZako3>(4);
		Run(0.2f);
		bumped.GetComponent<Animator>().Play("Base Layer.Idle");
		Assert.True(Reacts(foe, 10));
		P(2).transform.position = bumped.transform.position;
		Assert.True(Reacts(bumped, 1));
	}

	[Fact]
	public void FoesTargetALivingPlayer() {
		Stage();
		EnemyMaster foe = Spawn<EnemyZako2>(0).GetComponent<EnemyMaster>();
		BossMaster boss = Scenes.Boss(typeof(EnemyBoss2), "Idle", 3, -3.65f).GetComponent<BossMaster>();
		Run(0.04f);
		// With one player at 0 life, both a foe and a boss target the other player, whichever way
		// round it is.
		P(1).MyLife = 0;
		foe.SetTarget();
		boss.SetTarget();
		Assert.Equal((P(2).gameObject, P(2).gameObject), (foe.targetObj, boss.targetObj));
		(P(1).MyLife, P(2).MyLife) = (3, 0);
		foe.SetTarget();
		boss.SetTarget();
		Assert.Equal((P(1).gameObject, P(1).gameObject), (foe.targetObj, boss.targetObj));
	}
}
