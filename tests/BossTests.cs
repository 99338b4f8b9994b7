/*
 * Checks each boss type in a stage with player 1 at x 3 and player 2 at x 4 on the ground line y
 * -3.65. The tests cover its HP, its score value and walking speed, the shots its animation events
 * fire and the attack flag it raises. They also cover its reaction to a bump, how it leaves a
 * stuck spot, and how it fades out and scores at zero HP. Boss builds the stage first and then
 * adds the boss live at the given x.
 */
using System;
using UnityEngine;
using Xunit;

public class BossTests : Play {

	static GameObject Boss(Type type, string run, float x) {
		Stage();
		P(1).transform.position = new Vector3(3, -3.65f, 0);
		P(2).transform.position = new Vector3(4, -3.65f, 0);
		return Scenes.Boss(type, run, x, -3.65f);
	}

	[Theory]
	[InlineData(typeof(EnemyBoss1), "", 100, 100, 2.8f, "Atack", "ShotFront ShotUp ShotDown", "8.5,-1 6,-6 6,6")]
	[InlineData(typeof(EnemyBoss2), "run_z3", 120, 200, 2.8f, "Atack2", "MajicWide MajicFire", "0,0 (8,r ){7}(-8,r ?){7}")]
	[InlineData(typeof(EnemyBoss3), "run_z4", 170, 1000, 3.5f, "Atack2", "Doron Atack2 Atack3 Atack", "0,0 15,0 0,0 (12,r ){5}(-12,r ?){5}")]
	[InlineData(typeof(EnemyBMiko), "run_Miko", 120, 200, 2.5f, "Atack", "Atack2 Atack3 Atack", "(15,1 ){7}7,0 18,-1")]
	[InlineData(typeof(EnemyBOmake1), "run_z5", 130, 1000, 3.5f, "Atack3", "Atack Atack2 Atack3 Atack4",
		"1,6 1,-6 (20,0 ){4}0,0 10,0 8.1,5.9 3.1,9.5 -3.1,9.5 -8.1,5.9 -10,0 -8.1,-5.9 -3.1,-9.5 3.1,-9.5 8.1,-5.9")]
	[InlineData(typeof(EnemyBosBusi), "run_Bushi", 130, 700, 3.5f, "Atack3", "Atack2 Atack3 Atack Atack4", "15,-2 18,0 (12,r ){6}(r,15 ?){3}")]
	public void BossesWalkAimAndFire(Type type, string run, int hp, int point, float walk, string trigger, string events, string shots) {
		GameObject boss = Boss(type, run, -5);
		Run(0.5f);
		BossMaster b = boss.GetComponent<BossMaster>();
		Assert.Equal((hp, point, walk), (b.HP, b.Point, Velocity(boss).x));
		// Each r in shots becomes a signed number pattern, so "(8,r ){7}(-8,r ?){7}" wants seven
		// shots with x 8 and then seven with x -8, with any y and an optional final space.
		Assert.Matches("^" + shots.Replace("r", @"-?[\d.]+") + "$", Fire(boss, events));
		Run(1.6f);
		Assert.True(boss.GetComponent<Animator>().GetBool(trigger));
		boss.GetComponent<Animator>().Play("Base Layer.Idle");
		Run(0.04f);
		// Once forced to Idle the boss is expected to stop, except EnemyBoss1, built with an empty
		// run state, which is expected to keep moving at 0.1.
		Assert.Equal(run == "" ? 0.1f : 0, Math.Abs(Velocity(boss).x));
	}

	[Theory]
	[InlineData(typeof(EnemyBoss1))]
	[InlineData(typeof(EnemyBoss2))]
	[InlineData(typeof(EnemyBoss3))]
	[InlineData(typeof(EnemyBMiko))]
	[InlineData(typeof(EnemyBOmake1))]
	[InlineData(typeof(EnemyBosBusi))]
	public void BossesReactToBumps(Type type) {
		GameObject boss = Boss(type, "Idle", -4);
		Run(0.3f);
		P(1).transform.position = boss.transform.position;
		Assert.True(Reacts(boss, 1));
	}

	[Fact]
	public void AStuckBossGoesToTheOriginAndAWarpLandsNearItsTarget() {
		GameObject boss = Boss(typeof(EnemyBoss3), "Idle", -4);
		Run(0.04f);
		float x = boss.transform.position.x;
		Run(5.8f);
		// The boss is unmoved over 5.8 s, then at x 0 within 0.3 s; Warp then lands it between 0
		// and 5.4, while the players stand at 3 and 4.
		Assert.Equal(x, boss.transform.position.x);
		Run(0.3f);
		Assert.Equal(0, boss.transform.position.x);
		boss.SendMessage("Warp");
		Assert.InRange(boss.transform.position.x, 0, 5.4f);
	}

	[Fact]
	public void ABossAtNoHPFadesOutScoringAndCountingTheKill() {
		MainGameCtrl.GameMode = MainGameCtrl.ModeHard;
		GameObject boss = Boss(typeof(EnemyBoss2), "Idle", -4);
		Run(0.04f);
		// In hard mode EnemyBoss2 has 140 HP, against the 120 expected in the first test.
		Assert.Equal(140, boss.GetComponent<BossMaster>().HP);
		MainGameCtrl.ComboCnt = 2;
		boss.GetComponent<BossMaster>().HP = 0;
		Run(1);
		Assert.InRange(boss.GetComponent<SpriteRenderer>().color.a, 0.45f, 0.55f);
		Assert.Equal(1, MainGameCtrl.KillBossCnt);
		Assert.Equal(0, MainGameCtrl.GameScore);
		Run(1.1f);
		Assert.True(boss == null);
		// Point 200 times combo 2, plus 90 * 5, makes 850, and it is added only once the boss is
		// gone, 2.1 s after its HP reached 0.
		Assert.Equal(200 * 2 + 90 * 5, MainGameCtrl.GameScore);
	}
}
