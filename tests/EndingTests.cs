/*
 * Checks the Ending scene's fade timings, its picture and line chosen by game mode and clear
 * count, and the bouncing ball script in a stage.
 */
using UnityEngine;
using Xunit;

public class EndingTests : Play {

	[Fact]
	public void EndingFadesInItsLineAndStaffThenCountsAClear() {
		MainGameCtrl.GameClearCnt = 2;
		Load("Ending");
		Run(16.5f);
		Assert.InRange(Get<SpriteRenderer>("Serifu(Clone)").color.a, 0.45f, 0.55f);
		Assert.Equal(1, Get<SpriteRenderer>("Staff(Clone)").color.a);
		Run(10);
		Assert.InRange(Get<SpriteRenderer>("Staff(Clone)").color.a, 0.45f, 0.55f);
		// The scene changes between 40.9 and 41.1 s after loading, and the clear count goes from 2
		// to 3 and is saved as MyEndCnt.
		Run(14.4f);
		Assert.Equal("Ending", Scene);
		Run(0.2f);
		Assert.Equal("GameTitle", Scene);
		Assert.Equal((3, 3), (MainGameCtrl.GameClearCnt, PlayerPrefs.GetInt("MyEndCnt")));
	}

	[Theory]
	[InlineData(30f, 2, "ending2", 1, null)]
	[InlineData(70f, 0, "ending0", 0, null)]
	[InlineData(90f, 6, "ending1", 6, "serifu3")]
	public void EndingPictureFollowsModeAndClears(float mode, int clears, string picture, int clearsAfter, string line) {
		MainGameCtrl.GameMode = mode;
		MainGameCtrl.GameClearCnt = clears;
		Load("Ending");
		Run(0.02f);
		Assert.Equal((picture, clearsAfter), (Get<SpriteRenderer>("Ending").sprite.name, MainGameCtrl.GameClearCnt));
		// Only the row for mode 90 with six clears expects a Serifu copy, showing serifu3; the
		// other rows expect none.
		Assert.Equal(line, Find("Serifu(Clone)")?.GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void TheBallBouncesAtEdgesIsKickedAndHurtsFoes() {
		Stage();
		GameObject foe = Spawn<EnemyZako00>(1);
		GameObject ball = new GameObject("ball");
		ball.AddComponent<CircleCollider2D>().isTrigger = true;
		Rigidbody2D body = ball.AddComponent<Rigidbody2D>();
		body.gravityScale = 0;
		body.velocity = new Vector2(0, 3);
		sample s = ball.AddComponent<sample>();
		ball.transform.position = new Vector3(0, 5.2f, 0);
		Run(0.04f);
		// Starting at y 5.2 and moving up at 3, the ball has bounced four times and moves down at
		// 3 within 0.04 s.
		Assert.Equal((4, -3f), (s.cntBound, body.velocity.y));
		ball.transform.position = new Vector3(-1.6f, -3.65f, 0);
		body.velocity = Vector2.zero;
		Run(0.02f);
		Assert.Equal(15, body.velocity.x, 3);
		Run(0.2f);
		Assert.Equal((0, 6), (foe.GetComponent<EnemyMaster>().HP, s.cntBound));
		s.cntBound = 0;
		Run(0.02f);
		Assert.True(ball == null);
	}
}
