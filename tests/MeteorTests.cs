/*
 * Places meteor prefabs with set positions and velocity fields and checks how they hit foes and
 * bosses and bounce off each other and the borders. It also checks when they disappear and how the
 * items they drop raise player stats and respect caps. The Meteor helper puts a meteor at (x, y)
 * and sets vlx from fromX and vly from y.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MeteorTests : Play {

	static scMeteor Meteor(float x, float y, float fromX) {
		scMeteor meteor = Put(MeteorPrefab, x, y).GetComponent<scMeteor>();
		meteor.vlx = fromX;
		meteor.vly = y;
		return meteor;
	}

	[Fact]
	public void AMeteorHitsAFoeForComboScoreAndBounces() {
		Stage(lives2: 0);
		GameObject foe = Spawn<EnemyZako00>(3);
		Run(0.04f);
		scMeteor meteor = Meteor(0, -3.65f, -1);
		Run(0.02f);
		// The meteor moves at 15 along x only, to the right toward the foe at x 3.
		Assert.Equal(15, Velocity(meteor.gameObject).x, 3);
		Assert.Equal(0, Velocity(meteor.gameObject).y, 3);
		// cntBound is lowered to 2 so the test can show that a foe hit puts it back to maxBound.
		meteor.cntBound = 2;
		Run(0.16f);
		// The hit kills the foe, starts the combo at 1 and takes the score from 0 to 35.
		Assert.Equal((0, 1, 35, 1), (foe.GetComponent<EnemyMaster>().HP, MainGameCtrl.ComboCnt, MainGameCtrl.GameScore, MainGameCtrl.RecordHit));
		Assert.Equal((MainGameCtrl.maxBound, -15f), (meteor.cntBound, Velocity(meteor.gameObject).x));
		Assert.Equal("1", Get<SendNum>("Combo(Clone)").number);
		// The combo counter is placed as a child of the main camera.
		Assert.Equal(Find("Main Camera").transform, Find("Combo(Clone)").transform.parent);
		Assert.NotNull(Find("Bakuha(Clone)"));
		Assert.NotNull(Find("Kemuri(Clone)"));
	}

	[Fact]
	public void ABossHitDamagesByComboScoresAndCostsABounce() {
		Stage(lives2: 0);
		BossMaster boss = Scenes.Boss(typeof(EnemyBoss2), "Idle", 3, -3.65f).GetComponent<BossMaster>();
		Run(0.04f);
		MainGameCtrl.ComboCnt = 3;
		scMeteor meteor = Meteor(0, -3.65f, -1);
		Run(0.2f);
		// A combo of 3 becomes 4, and the boss loses that 4 from 120 HP. The score is 200 times
		// the new combo plus 5, which is 805 here. cntBound ends at 4, so a boss hit uses up a
		// bounce instead of resetting it.
		Assert.Equal((120 - 4, 4, 200 * 4 + 5, 4), (boss.HP, MainGameCtrl.ComboCnt, MainGameCtrl.GameScore, meteor.cntBound));
		Assert.Equal(-15, Velocity(meteor.gameObject).x, 3);
	}

	[Fact]
	public void MeteorsBounceOffEachOtherAndBordersAndGoAtNoBouncesOrOffScreen() {
		Stage(lives2: 0);
		scMeteor left = Meteor(2, 1, 1), right = Meteor(4, 1, 5), edge = Meteor(5.5f, 3, 5), last = Meteor(-4, 3, -5), high = Meteor(0, 3, 0);
		high.vly = 2;
		Run(0.1f);
		// left and right meet and turn back, to -15 and 15.
		Assert.Equal((-15f, 15f), (Velocity(left.gameObject).x, Velocity(right.gameObject).x));
		// edge turns back at the right border to -15, with cntBound at 4.
		Assert.Equal((4, -15f), (edge.cntBound, Velocity(edge.gameObject).x));
		Run(0.1f);
		// high, given vly 2, is gone within 0.2 s.
		Assert.True(high == null);
		last.cntBound = 0;
		Run(0.02f);
		// last goes within one frame once cntBound is 0.
		Assert.True(last == null);
	}

	[Fact]
	public void TheTenthComboDropsOneOfTheFirstTwoItems() {
		Stage(lives2: 0);
		Spawn<EnemyZako00>(3);
		Run(0.04f);
		// A combo of 9 plus this hit makes 10, and only the first two ItemPrefab entries may
		// appear.
		MainGameCtrl.ComboCnt = 9;
		Meteor(0, -3.65f, -1);
		Run(0.2f);
		string[] items = GameObject.FindGameObjectsWithTag("Item").Select(i => i.name).ToArray();
		Assert.Contains(items, n => n == "ItemBubuzara(Clone)" || n == "ItemImo(Clone)");
	}

	[Fact]
	public void ItemsGiveShotsGaugeSpeedScorePowerAndLife() {
		Stage(lives2: 0);
		P(1).MyLife = 2;
		foreach (GameObject item in MeteorPrefab.GetComponent<scMeteor>().ItemPrefab.Take(5)) {
			Put(item, -2, -3.65f);
		}
		Run(0.04f);
		// All five items are taken in one frame. This gives one cntBubuzera, HeSpeed 32 on both
		// the player and MainGameCtrl, 1000 points, life from 2 to 3, and HePower 2.
		Assert.Equal((1, 32f, 32f, 1000, 3), (P(1).cntBubuzera, P(1).HeSpeed, MainGameCtrl.Player1_HeSpeed, MainGameCtrl.GameScore, P(1).MyLife));
		Assert.Equal(2, P(1).HePower, 4);
		Assert.Equal("player3", P(1).GetComponent<AudioSource>().lastPlayed.name);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Item"));
	}

	[Fact]
	public void ItemsStopAtTheirCaps() {
		Stage();
		MainGameCtrl.Player2_HeSpeed = 99;
		MainGameCtrl.Player2_HePower = 9.9f;
		foreach (GameObject item in MeteorPrefab.GetComponent<scMeteor>().ItemPrefab.Skip(1)) {
			Put(item, 2, -3.65f);
		}
		Run(0.04f);
		// Items applied near the caps stop HeSpeed at 100 and HePower at 10.
		Assert.Equal((100f, 100f, 10f, 10f, 3), (P(2).HeSpeed, MainGameCtrl.Player2_HeSpeed, P(2).HePower, MainGameCtrl.Player2_HePower, P(2).MyLife));
	}
}
