/*
 * Exercises the stage loop through the static MainGameCtrl fields. Each test loads a scene or a
 * prepared stage and sets counters, flags or player fields directly. It then advances play with
 * Run and checks the shared statics, the scene name, spawned clones and HUD renderers. Timings are
 * checked from both sides of a boundary, so a changed delay fails whether it grows or shrinks.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamesTests : Play {

	[Fact]
	public void PlayStartsAfterOneSecond() {
		Load("Stage1");
		// 0.9 s leaves flagStart false, and 0.2 s more (1.1 s in all) has set it, which puts the
		// start delay between the two.
		Run(0.9f);
		Assert.False(MainGameCtrl.flagStart);
		Run(0.2f);
		Assert.True(MainGameCtrl.flagStart);
	}

	[Fact]
	public void ClearingTheStageCarriesThePlayersOn() {
		Stage();
		Get<Games>("Games").NextScene = "Stage2";
		// InfHench starts at 5, the kill goal, with none done yet.
		Assert.Equal(("1", "0", "4", "5"), (Get<SendNum>("Stage").number, Get<SendNum>("Score").number, Get<SendNum>("Credit").number, Get<SendNum>("InfHench(Clone)").number));
		// A foe and an enemy shot are placed so the test can see the clear remove both.
		GameObject foe = Spawn<EnemyZako1>(0), shot = Put(Scenes.EnemyShot("Atc"), 0, 0);
		P(1).HeSpeed = 40;
		MainGameCtrl.GameScore = 100;
		// Five kills plus one boss kill meet the clear goal, and the score of 100 is what later
		// shows up as MyScore.
		MainGameCtrl.KillEnemyCnt = 5;
		MainGameCtrl.KillBossCnt = 1;
		Run(0.02f);
		Assert.True(foe == null && shot == null);
		Assert.NotNull(Find("Clear(Clone)"));
		// Clearing also stops the AudioSource on the Games object.
		Assert.False(Get<AudioSource>("Games").isPlaying);
		// The move to NextScene waits ten seconds: Stage1 is still loaded at 9.92 s and Stage2 at
		// 10.02 s.
		Run(9.9f);
		Assert.Equal("Stage1", Scene);
		Run(0.1f);
		Assert.Equal("Stage2", Scene);
		Assert.Equal(100, PlayerPrefs.GetInt("MyScore"));
		// The new stage keeps 4 lives each and player 1's HeSpeed of 40, while kill counts and the
		// start and clear flags are reset.
		Assert.Equal((4, 4, 40f, 1.8f), (MainGameCtrl.Player1_Life, MainGameCtrl.Player2_Life, MainGameCtrl.Player1_HeSpeed, MainGameCtrl.Player1_HePower));
		Assert.Equal((0, 0, false, false), (MainGameCtrl.KillEnemyCnt, MainGameCtrl.KillBossCnt, MainGameCtrl.flagStart, MainGameCtrl.flagClear));
	}

	[Fact]
	public void EasyAbove200000GoesToTheEnding() {
		Stage();
		Get<Games>("Games").NextScene = "Stage2";
		MainGameCtrl.GameMode = MainGameCtrl.ModeEasy;
		// In Easy mode a score above 200000 sends the clear to Ending instead of NextScene.
		MainGameCtrl.GameScore = 200001;
		MainGameCtrl.KillEnemyCnt = 5;
		MainGameCtrl.KillBossCnt = 1;
		Run(10.1f);
		Assert.Equal("Ending", Scene);
	}

	[Fact]
	public void KillsBeyondTheGoalLeaveNoneToShow() {
		Stage();
		MainGameCtrl.KillEnemyCnt = 3;
		Run(0.02f);
		Assert.Equal("2", Get<SendNum>("InfHench(Clone)").number);
		MainGameCtrl.KillEnemyCnt = 9;
		Run(0.02f);
		// Nine kills against the goal of five show 0 rather than a negative count, and with no
		// boss kill the stage does not clear.
		Assert.Equal("0", Get<SendNum>("InfHench(Clone)").number);
		Assert.False(MainGameCtrl.flagClear);
	}

	[Fact]
	public void ComboReturnsToZeroThreeSecondsAfterTheLastHit() {
		Stage();
		MainGameCtrl.ComboCnt = 2;
		Run(2);
		// Changing ComboCnt restarts the three-second timer, so the reset is due at 5 s: 4.9 s
		// still shows 3 and 5.1 s shows 0.
		MainGameCtrl.ComboCnt = 3;
		Run(2.9f);
		Assert.Equal(3, MainGameCtrl.ComboCnt);
		Run(0.2f);
		Assert.Equal(0, MainGameCtrl.ComboCnt);
	}

	[Fact]
	public void EveryThirtyThousandPointsGiveACreditUpTo99() {
		Stage();
		MainGameCtrl.GameScore = 60001;
		Run(0.1f);
		// 60001 passes two 30000-point steps, so credit rises by two to 6 and BonusCreditCnt
		// reaches 3.
		Assert.Equal((6, 3), (MainGameCtrl.Credit, MainGameCtrl.BonusCreditCnt));
		MainGameCtrl.Credit = 99;
		MainGameCtrl.GameScore = 90001;
		Run(0.02f);
		// The third step is reached at 90001, but credit stays at the cap of 99.
		Assert.Equal(99, MainGameCtrl.Credit);
	}

	[Fact]
	public void BothPlayersOutCountDownToGameOver() {
		Stage();
		P(1).MyLife = P(2).MyLife = 0;
		Run(0.04f);
		// With both lives at zero the continue countdown shows 8, and player 1's continue sprite
		// is enabled.
		Assert.Equal("8", Get<SendNum>("Continue(Clone)").number);
		Assert.True(Get<SpriteRenderer>("ContinuePlayer1").enabled);
		Run(10.1f);
		Assert.True(MainGameCtrl.flagGameOver);
		Assert.False(MainGameCtrl.flagStart);
		Assert.NotNull(Find("GameOver(Clone)"));
		// A score set during the game-over screen is still the one saved on reaching the title.
		MainGameCtrl.GameScore = 10;
		Run(7.6f);
		Assert.Equal("GameTitle", Scene);
		Assert.Equal(10, PlayerPrefs.GetInt("MyScore"));
		Assert.False(MainGameCtrl.flagGameOver || MainGameCtrl.flagContinue);
	}

	[Fact]
	public void ARejoinCancelsTheCountdown() {
		Stage();
		P(1).MyLife = P(2).MyLife = 0;
		Run(1);
		// Player 2 getting lives back during the countdown removes the continue display, and no
		// game over follows.
		P(2).MyLife = 3;
		Run(0.04f);
		Assert.Null(Find("Continue(Clone)"));
		Assert.False(MainGameCtrl.flagContinue);
		Run(10);
		Assert.False(MainGameCtrl.flagGameOver);
	}

	[Fact]
	public void BossLifeBarFollowsTheBossHP() {
		Stage(quiet: false);
		Assert.Equal(1, Find("InfBoss(Clone)").transform.localScale.x);
		Get<BossMaster>("EnemyBoss1").HP = 50;
		Run(0.02f);
		// The bar's x scale is HP over the starting HP: 50 gives 0.5, which puts the starting HP
		// at 100.
		Assert.Equal(0.5f, Find("InfBoss(Clone)").transform.localScale.x);
	}

	[Fact]
	public void HudShowsLivesGaugeDigitsAndScore() {
		Stage();
		P(1).MyLife = 2;
		MainGameCtrl.GameScore = 305;
		Run(0.02f, "Fire_Player1");
		Run(1);
		// With 2 lives, the three icons read full, full, empty.
		string[] icons = Enumerable.Range(1, 3).Select(i => Get<SpriteRenderer>("Player1HP" + i).sprite.name).ToArray();
		Assert.Equal(new[] { "hp_full", "hp_full", "hp_empty" }, icons);
		// Fire began charging a second earlier, and the gauge must stay under 70 so the bar shows
		// he_empty at a scale of HeGauge/100.
		Assert.InRange(P(1).HeGauge, 1, 69);
		Assert.Equal((P(1).HeGauge * 0.01f, "he_empty"), (Find("Player1Houhi").transform.localScale.x, Get<SpriteRenderer>("Player1Houhi").sprite.name));
		Assert.Equal("he_full", Get<SpriteRenderer>("Player2Houhi").sprite.name);
		SpriteRenderer[] digits = Enumerable.Range(1, 4).Select(i => Get<SpriteRenderer>("ScoreDigit" + i)).ToArray();
		// Digits are filled from the lowest: 305 shows 5, 0, 3, and the fourth renderer is
		// disabled rather than showing a leading zero.
		Assert.Equal("number5 number0 number3", string.Join(" ", digits.Take(3).Select(d => d.sprite.name)));
		Assert.False(digits[3].enabled);
		Assert.Equal("点数50:305", Get<Text>("ScoreText").text);
	}

	[Fact]
	public void CameraFollowsTheLivingPlayersHeight() {
		Stage();
		foreach (int no in new[] { 1, 2 }) {
			// With gravity off, the players stay at heights 2 and 4.
			P(no).GetComponent<Rigidbody2D>().gravityScale = 0;
			P(no).transform.position = new Vector3(0, no * 2, 0);
		}
		Run(0.5f);
		// The camera eases toward the players' midpoint of 3: 2.5 after 0.5 s and close to 3 a
		// second later, with z kept at -10.
		Assert.Equal(2.5f, Find("Main Camera").transform.position.y, 3);
		Run(1);
		Assert.InRange(Find("Main Camera").transform.position.y, 2.9f, 3.1f);
		Assert.Equal(-10, Find("Main Camera").transform.position.z);
		P(2).MyLife = 0;
		Run(1);
		// With player 2 out, the camera follows player 1 alone at 2.
		Assert.InRange(Find("Main Camera").transform.position.y, 1.9f, 2.1f);
		P(1).transform.position = new Vector3(0, -3, 0);
		Run(3);
		// With player 1 at -3, the camera settles at 0 rather than following it down.
		Assert.InRange(Find("Main Camera").transform.position.y, -0.1f, 0.1f);
	}

	[Fact]
	public void BordersRemoveEnemyShotsAndTurnBodiesBack() {
		Stage();
		GameObject shot = Put(Scenes.EnemyShot("Atc"), 6.5f, 0);
		GameObject ball = new GameObject("ball");
		ball.AddComponent<CircleCollider2D>();
		Rigidbody2D body = ball.AddComponent<Rigidbody2D>();
		body.gravityScale = 0;
		body.velocity = new Vector2(4, 3);
		ball.transform.position = new Vector3(5.9f, 9.9f, 0);
		Run(0.1f);
		// A shot at x 6.5 is past the side border and is destroyed.
		Assert.True(shot == null);
		// A ball moving at (4, 3) near the corner at (5.9, 9.9) has both velocity parts reversed.
		Assert.Equal((-4f, -3f), (body.velocity.x, body.velocity.y));
	}

	[Fact]
	public void EffectsGoAfterTheirTime() {
		Load("GameTitle");
		// EffectMaster removes its object after DESTROYTIME: it is still there at 0.46 s and gone
		// by 0.52 s.
		new GameObject("fx").AddComponent<EffectMaster>().DESTROYTIME = 0.5f;
		Run(0.46f);
		Assert.NotNull(Find("fx"));
		Run(0.06f);
		Assert.Null(Find("fx"));
	}
}
