/*
 * Drives the players with named input axes and buttons passed to Run. It checks movement, facing,
 * floors, borders, the reset of a stuck player, charged shots, the close attack, damage with grace
 * time and rejoining with credits. Each test reads a player through P and asserts positions,
 * velocities, animator flags and the AudioSource's last clip.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Play {

	[Fact]
	public void PlayersRunFaceJumpAndDropThroughFloors() {
		Stage();
		Transform p = P(1).transform;
		Run(1, "Key_RightLeft_Player1=1");
		// Holding right for a second takes x from -2 to between 2.8 and 3, and facing right flips
		// localScale.x to -1.
		Assert.InRange(p.position.x, 2.8f, 3);
		Assert.Equal(-1, p.localScale.x);
		Assert.True(P(1).GetComponent<Animator>().GetBool("KeyRun"));
		Run(0.1f, "JoyPad_RightLeft_Player1=-1");
		// The joypad axis steers as well, and pushing left sets the scale back to 1.
		Assert.Equal(1, p.localScale.x);
		Run(0.3f, "Jump_Player1");
		Assert.True(p.position.y > -2);
		Run(1);
		// The jump lands on the floor at -1.65, and Fall drops through it to the lowest floor at
		// -3.65.
		Assert.Equal(-1.65f, p.position.y, 2);
		Run(1, "Fall_Player1=1");
		Assert.Equal(-3.65f, p.position.y, 2);
	}

	[Fact]
	public void PlayersStayInsideTheSideBorders() {
		Stage();
		Run(3, "Key_RightLeft_Player2=1");
		// Holding right for 3 s leaves x exactly at AREA_RIGHT, so the position is clamped.
		Assert.Equal(MainGameCtrl.AREA_RIGHT, P(2).transform.position.x);
	}

	[Fact]
	public void APlayerStuckFiveSecondsGoesToTheOrigin() {
		Stage();
		Run(9.9f);
		// Left alone, player 1 stays at x -2 until some time between 9.9 and 10.1 s, then is moved
		// to 0.
		Assert.Equal(-2, P(1).transform.position.x);
		Run(0.2f);
		Assert.Equal(0, P(1).transform.position.x);
	}

	[Fact]
	public void AFullGaugeFiresABigShotAwayFromTheFacingSide() {
		Stage();
		P(1).cntBubuzera = 2;
		Run(0.04f, "Fire_Player1");
		GameObject[] shots = GameObject.FindGameObjectsWithTag("Tama");
		// With cntBubuzera 2, one fire gives three Tama shots.
		Assert.Equal(3, shots.Length);
		// The first shot is at scale 1.5 and goes straight at -1.8, and the next is at scale 1
		// with a y speed between -6 and 6.
		Assert.Equal((1.5f, -1.8f, 0f), (shots[0].transform.localScale.x, Velocity(shots[0]).x, Velocity(shots[0]).y));
		Assert.Equal((1, -1.8f), (shots[1].transform.localScale.x, Velocity(shots[1]).x));
		Assert.InRange(Velocity(shots[1]).y, -6, 6);
		Assert.Equal("player1", P(1).GetComponent<AudioSource>().lastPlayed.name);
		Assert.True(P(1).GetComponent<Animator>().GetBool("KeyHouhi"));
		Run(0.94f);
		Assert.False(shots[0] == null);
		Run(0.04f);
		// The first shot lasts between 0.98 and 1.02 s.
		Assert.True(shots[0] == null);
	}

	[Fact]
	public void APartGaugeShotLivesGaugeOver150AndNoShotBelowTheMode() {
		Stage();
		P(1).HeSpeed = 50;
		Run(0.02f, "Fire_Player1");
		Run(0.3f, "Key_RightLeft_Player1=-1");
		Run(0.7f);
		// HeSpeed 50 fills the gauge to 50 in about a second.
		Assert.Equal(50, P(1).HeGauge, 3);
		Run(0.02f, "Fire_Player1");
		// Firing at 50 gives no shot, because the gauge is below the mode value.
		Assert.Empty(GameObject.FindGameObjectsWithTag("Tama"));
		Run(0.4f);
		float gauge = P(1).HeGauge + 1;
		Run(0.02f, "Fire_Player1");
		GameObject shot = GameObject.FindWithTag("Tama");
		Run(0.02f);
		// The gauge gains about 1 per 0.02 s at HeSpeed 50, so adding 1 matches the gauge when the
		// shot is made. A gauge of 75, for example, gives a DESTROYTIME of 0.5.
		Assert.Equal(gauge / 150, shot.GetComponent<WeaponNomal>().DESTROYTIME, 4);
		// After moving left the shot goes at +1.8, the opposite of the unmoved player's -1.8.
		Assert.Equal(1.8f, Velocity(shot).x);
		Assert.Equal("player0", P(1).GetComponent<AudioSource>().lastPlayed.name);
	}

	[Fact]
	public void TheMaxEffectShowsOncePerCharge() {
		Stage();
		Run(0.02f, "Fire_Player1");
		Run(2.3f);
		Assert.Null(Find("Max(Clone)"));
		Run(0.1f);
		// The Max effect appears between 2.32 and 2.42 s after fire as a child of the player, and
		// is gone by 3.52 s.
		Assert.Equal(P(1).transform, Find("Max(Clone)").transform.parent);
		Run(1.1f);
		Assert.Null(Find("Max(Clone)"));
	}

	[Fact]
	public void TheCloseAttackHoldsThePlayerThenStrikesForward() {
		Stage();
		Run(0.02f, "Nigiri_Player1");
		Animator anim = P(1).GetComponent<Animator>();
		Assert.True(anim.GetBool("KeyNigiri"));
		Assert.Equal("player4", P(1).GetComponent<AudioSource>().lastPlayed.name);
		Run(0.5f, "Key_RightLeft_Player1=1");
		// While the attack is held, x stays at -2 even with right held, and KeyRun is off.
		Assert.Equal(-2, P(1).transform.position.x, 2);
		Assert.True(anim.GetBool("NigiriF") && !anim.GetBool("KeyRun"));
		Find("Player1").SendMessage("NigiriKeyOFF");
		Run(0.02f);
		// NigiriKeyOFF releases the attack and sends a Nigiri object off at (1.7, 3), after which
		// the player can move again.
		Assert.Equal((1.7f, 3f), (Velocity(Find("Nigiri(Clone)")).x, Velocity(Find("Nigiri(Clone)")).y));
		Run(0.5f, "Key_RightLeft_Player1=1");
		Assert.True(P(1).transform.position.x > -1);
		Run(0.02f, "Nigiri_Player1", "Key_RightLeft_Player1=1");
		Run(1, "Key_RightLeft_Player1=1");
		float x = P(1).transform.position.x;
		Run(0.2f, "Key_RightLeft_Player1=1");
		// During a second attack with right held, x stops changing.
		Assert.Equal(x, P(1).transform.position.x);
	}

	[Fact]
	public void EnemyShotsCostALifeWithTwoSecondsGrace() {
		Stage();
		Run(2.1f);
		GameObject shot = Put(Scenes.EnemyShot("Atc"), -2, -3.65f);
		Run(0.02f);
		// A shot at the player's spot costs one life (3 to 2), is destroyed, and the player is
		// knocked upward faster than 4.
		Assert.Equal(2, P(1).MyLife);
		Assert.True(shot == null);
		Assert.Equal("player2", P(1).GetComponent<AudioSource>().lastPlayed.name);
		Run(0.02f);
		Assert.True(Velocity(P(1).gameObject).y > 4);
		Run(0.5f, "Key_RightLeft_Player1=1");
		GameObject second = Put(Scenes.EnemyShot("Atc"), P(1).transform.position.x, P(1).transform.position.y);
		Run(0.02f, "Key_RightLeft_Player1=1");
		// A second shot within two seconds costs nothing and keeps moving at 10.
		Assert.Equal(2, P(1).MyLife);
		Assert.Equal(10, Velocity(second).x);
		Run(2.1f);
		GameObject solid = Scenes.EnemyShot("Atc");
		solid.GetComponent<CircleCollider2D>().isTrigger = false;
		Put(solid, P(1).transform.position.x, P(1).transform.position.y);
		Run(0.02f);
		// After the grace time, a shot that is not a trigger still costs a life.
		Assert.Equal(1, P(1).MyLife);
		Run(2.1f);
		P(1).OnParticleCollision(Put(solid, 0, 5));
		Assert.Equal(0, P(1).MyLife);
		// The last life lost through OnParticleCollision moves the player to y -8, spawns Die, and
		// leaves HeGauge at 0.
		Assert.Equal(-8, P(1).transform.position.y);
		Assert.NotNull(Find("Die(Clone)"));
		Run(0.1f);
		Assert.Equal(0, P(1).HeGauge);
	}

	[Fact]
	public void APausedPlayerRejoinsWithACredit() {
		Stage(lives1: 1);
		MainGameCtrl.Credit = 0;
		Run(0.02f, "GameStart_Player1");
		// Pressing GameStart with no credit does nothing.
		Assert.Equal(0, P(1).MyLife);
		MainGameCtrl.Credit = 2;
		Run(9);
		Run(0.02f, "GameStart_Player1");
		// With 2 credits the player rejoins with 3 lives, spending one credit.
		Assert.Equal((3, 1), (P(1).MyLife, MainGameCtrl.Credit));
		Assert.Equal(2, P(1).transform.position.x);
		Assert.Equal(-1.65f, P(1).transform.position.y, 4);
		Run(0.5f, "Key_RightLeft_Player1=1");
		// The rejoin places the player at (2, -1.65) on a floor it can run along to 4.4.
		Assert.Equal(4.4f, P(1).transform.position.x, 2);
		Assert.Equal(-1.65f, P(1).transform.position.y, 2);
	}

	[Fact]
	public void APlayerRejoiningAloneStartsAtTheOrigin() {
		Stage(lives1: 4, lives2: 0);
		P(1).MyLife = 0;
		Run(8);
		Run(0.02f, "GameStart_Player2");
		// With the other player out, the rejoin starts at (0, 0) and falls to the lowest floor at
		// -3.65.
		Assert.Equal((3, 0f, 0f), (P(2).MyLife, P(2).transform.position.x, P(2).transform.position.y));
		Run(0.5f);
		Assert.Equal(-3.65f, P(2).transform.position.y, 2);
	}
}
