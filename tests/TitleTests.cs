/*
 * Checks the title and stage-title scenes: records read from PlayerPrefs, the reset of shared
 * MainGameCtrl state, and buttons sent to the Title object by SendMessage. It also checks
 * quitting, the stage-title timing, and whether beaten records survive a reload.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : Play {

	[Fact]
	public void TitleShowsTheRecordsAndResetsTheGame() {
		PlayerPrefs.SetInt("MyScore", 1200);
		PlayerPrefs.SetInt("MyHit", 7);
		PlayerPrefs.SetInt("MyEndCnt", 2);
		MainGameCtrl.GameScore = 50;
		MainGameCtrl.BonusCreditCnt = 3;
		MainGameCtrl.KillEnemyCnt = 4;
		MainGameCtrl.KillBossCnt = 1;
		MainGameCtrl.GameMode = MainGameCtrl.ModeHard;
		Load("GameTitle");
		Assert.Equal("SCORE:1200  HIT:7  E:2", Get<Text>("Record").text);
		// Loading the title zeroes the score and kill counts, sets BonusCreditCnt back to 1, and
		// sets GameMode to 70, the normal value.
		Assert.Equal((0, 1, 0, 0, 70f), (MainGameCtrl.GameScore, MainGameCtrl.BonusCreditCnt, MainGameCtrl.KillEnemyCnt, MainGameCtrl.KillBossCnt, MainGameCtrl.GameMode));
	}

	[Theory]
	[InlineData("SelectModeEasy", 30)]
	[InlineData("SelectModeNomal", 70)]
	[InlineData("SelectModeHard", 90)]
	public void ModeButtonsSetTheGaugeAShotNeeds(string button, float mode) {
		Load("GameTitle");
		Find("Title").SendMessage(button);
		// Easy, normal and hard set GameMode to 30, 70 and 90.
		Assert.Equal(mode, MainGameCtrl.GameMode);
	}

	[Fact]
	public void DeleteDataZeroesAndSavesTheRecords() {
		PlayerPrefs.SetInt("MyScore", 1200);
		PlayerPrefs.SetInt("MyHit", 7);
		PlayerPrefs.SetInt("MyEndCnt", 2);
		PlayerPrefs.Save();
		Load("GameTitle");
		Find("Title").SendMessage("DeleteData");
		// DeleteData zeroes the record fields, and the zeros are also what PlayerPrefs holds when
		// read again.
		Assert.Equal((0, 0, 0), (MainGameCtrl.RecordScore, MainGameCtrl.RecordHit, MainGameCtrl.GameClearCnt));
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal((0, 0, 0), (PlayerPrefs.GetInt("MyScore"), PlayerPrefs.GetInt("MyHit"), PlayerPrefs.GetInt("MyEndCnt")));
	}

	[Theory]
	[InlineData("LoadMain", 0, 4)]
	[InlineData("LoadMain2P", 4, 3)]
	public void StartButtonsSetPlayersAndCredit(string button, int lives2, int credit) {
		Load("GameTitle");
		Find("Title").SendMessage(button);
		Run(0.02f);
		Assert.Equal("StageTitle1", Scene);
		// A one-player start gives player 2 no lives and 4 credits, and a two-player start gives 4
		// lives and 3 credits. Both set HePower 1.8 and HeSpeed 30 and go to StageTitle1.
		Assert.Equal((4, lives2, credit), (MainGameCtrl.Player1_Life, MainGameCtrl.Player2_Life, MainGameCtrl.Credit));
		Assert.Equal((1.8f, 30f, 1.8f, 30f), (MainGameCtrl.Player1_HePower, MainGameCtrl.Player1_HeSpeed, MainGameCtrl.Player2_HePower, MainGameCtrl.Player2_HeSpeed));
	}

	[Fact]
	public void EndGameQuits() {
		Load("GameTitle");
		Find("Title").SendMessage("EndGame");
		Assert.False(Application.isPlaying);
	}

	[Fact]
	public void EscapeDuringAStageQuitsAndStopsTime() {
		Stage();
		Run(0.02f, "escape");
		Assert.False(Application.isPlaying);
		// Escape also sets timeScale to 0.
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void StageTitleFadesInAndMovesOn() {
		Load("StageTitle1");
		Run(2.5f);
		GameObject card = Find("title(Clone)");
		Assert.Equal(3, card.transform.localScale.x);
		Assert.Equal("title1", card.GetComponent<SpriteRenderer>().sprite.name);
		// At 2.5 s the card is at scale 3 with about half alpha.
		Assert.InRange(card.GetComponent<SpriteRenderer>().color.a, 0.48f, 0.52f);
		Run(7.4f);
		Assert.Equal("StageTitle1", Scene);
		Run(0.2f);
		// The switch to Stage1 comes between 9.9 and 10.1 s.
		Assert.Equal("Stage1", Scene);
	}

	[Fact]
	public void RecordsBeatenAreSavedAndReadAfterARestart() {
		PlayerPrefs.SetInt("MyScore", 1000);
		Load("GameTitle");
		Stage();
		MainGameCtrl.GameScore = 900;
		MainGameCtrl.RecordHit = 6;
		MainGameCtrl.flagGameOver = true;
		Run(7.6f);
		Assert.Equal("GameTitle", Scene);
		PlayerPrefs.path = PlayerPrefs.path;
		Load("GameTitle");
		// A game over at 900, below the saved 1000, keeps the 1000, but RecordHit 6 is saved.
		Assert.Equal((1000, 6), (MainGameCtrl.RecordScore, MainGameCtrl.RecordHit));
		Stage();
		MainGameCtrl.GameScore = 1500;
		MainGameCtrl.KillEnemyCnt = 5;
		MainGameCtrl.KillBossCnt = 1;
		Run(10.1f);
		PlayerPrefs.path = PlayerPrefs.path;
		Load("GameTitle");
		// A clear at 1500 beats 1000, and the new record is saved.
		Assert.Equal(1500, MainGameCtrl.RecordScore);
	}
}
