/*
 * Checks rules behind the HUD and run. It covers score padding by digit count, the two coin label
 * forms, mapping high level numbers onto level objects, game over after six ad offers, time
 * running out, and isStopClick holding input. Values are set straight on GameContex or MainScene
 * and driven through the Play harness, then the labels, scene and counters are read.
 */
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
	[Fact]
	public void ScoresArePaddedByTheirWidthAndCoinsHaveTwoForms()
	{
		// pads[i] pairs with scores[i]. Each step up in digit count takes a shorter pad (0 and 9
		// share one, 10 and 99 the next), and 100000 gets none.
		string[] pads = { "eV5YUwE=", "eV5YUwE=", "eV5YUw==", "eV5YUw==", "eV5Y", "eV5Y", "eV4=", "eV4=", "eQ==", "eQ==", "" };
		int[] scores = { 0, 9, 10, 99, 100, 999, 1000, 9999, 10000, 99999, 100000 };
		Do("frames 1", "click HomeButton ButtonPlay", "frames 2");
		for (int i = 0; i < scores.Length; i++) {
			ReadyScene.Instance.SetScore(scores[i]);
			Assert.Equal(D(pads[i]) + scores[i], Text("numScoreTop"));
		}
		Do("click ReadyScene ButtonPlay", "frames 2");
		for (int i = 0; i < scores.Length; i++) {
			// numScore is zeroed each time, so the label shows exactly scores[i] after ChangeScore
			// adds it.
			GameContex.numScore = 0;
			Main.ChangeScore(scores[i]);
			Assert.Equal(D(pads[i]) + scores[i], Text("textScore"));
		}
		Main.ChangeCoin(9);
		Assert.Equal(D("MU5Y") + 9, Text("textCoin"));
		Main.ChangeCoin(1);
		// Nine coins and ten use different prefixes. Lives stay 3 because the thirtieth coin is
		// not reached.
		Assert.Equal(D("MU4=") + 10, Text("textCoin"));
		Assert.Equal(3, GameContex.numLifes);
	}

	[Fact]
	public void LevelsPastElevenCycleThroughFourToEleven()
	{
		ToLevel();
		// Levels above 11 repeat 4 to 11 in steps of eight: 12 shows level4, 20 again level4.
		// Assert.Single checks that only one level object is live.
		foreach ((int level, int shown) in new[] { (11, 11), (12, 4), (19, 11), (20, 4) }) {
			GameContex.curLevel = level;
			Do("click MainButton Btn_Reset", "frames 2");
			Assert.True(Shown("level" + shown));
			Assert.Single(Engine.Live(false), go => go.name.StartsWith("level"));
		}
		GameContex.curLevel = 12;
		Do("click MainButton Btn_Reset", "frames 2");
		Place(39.8f);
		// On mapped level 12 the flag still sets nextLevel to 13.
		Assert.Equal(13, GameContex.nextLevel);
		Do("frames 90");
		Assert.True(Shown("PopupWin"));
	}

	[Fact]
	public void OutOfLivesAfterSixOffersTheRunStartsAgain()
	{
		GameContex.numLifes = 1;
		GameContex.curLevel = 5;
		GameContex.numScore = 700;
		ToLevel();
		// After six offers no popup appears. The game-over sound plays and the run resets to 3
		// lives, level 1 and zero score and coins.
		GameContex.numShowUnityads = 6;
		Printed();
		Place(27);
		Do("frames 170");
		Assert.False(Shown("PopupUnityAds"));
		Assert.Contains("AudioSource plays " + D("Dg8FBn5FLBw="), Printed());
		Assert.Equal(D("GwsJB0g="), Scene);
		Assert.Equal((3, 1, 0, 0), (GameContex.numLifes, GameContex.curLevel, GameContex.numScore, GameContex.numCoin));
	}

	[Fact]
	public void TimeRunningOutCostsALifeOrMakesTheOffer()
	{
		ToLevel();
		// With 2 seconds left, 110 frames run the timer out and cost one life, returning to the
		// ready screen.
		Main.numTime = 2;
		Do("frames 110");
		Assert.Equal(2, GameContex.numLifes);
		Assert.Equal(D("GwsJB0g="), Scene);

		GameContex.numLifes = 1;
		Do("click ReadyScene ButtonPlay", "frames 2");
		// On the last life, timing out makes the ad offer, stays in the level scene and counts one
		// offer.
		Main.numTime = 7;
		Do("frames 360");
		Assert.True(Shown("PopupUnityAds"));
		Assert.Equal((0, 1), (GameContex.numLifes, GameContex.numShowUnityads));
		Assert.Equal(D("BA8BDQ=="), Scene);
	}

	[Fact]
	public void StoppedClicksHoldTheButtonsAndTheCountdown()
	{
		ToLevel();
		Main.isStopClick = true;
		// While clicks are stopped, presses and pause are ignored. The hero stays at -2, and the
		// timer holds at 200 over 60 frames.
		Do("press ButtonRight", "press ButtonJump", "click MainButton ButtonPause", "frames 60");
		Assert.False(Main.isPlayerRight || Main.isPlayerJump || Shown("PopupPause"));
		Assert.Equal(-2, Hero.position.x);
		Assert.Equal("200", Text("textTime"));
		Do("release ButtonRight", "release ButtonJump");

		Main.isStopClick = false;
		Do("press ButtonRight", "frames 1");
		Assert.True(Main.isPlayerRight);
		Main.isStopClick = true;
		// A release while clicks are stopped still clears isPlayerRight.
		Do("release ButtonRight");
		Assert.False(Main.isPlayerRight);
	}

	[Fact]
	public void ASidePipeInTheLastLevelsLeadsToTheNextLevel()
	{
		GameContex.curLevel = 11;
		ToLevel();
		MatCongController pipe = Engine.Live(false).Find(go => go.name == "PipeEntrance").GetComponent<MatCongController>();
		// Making level 11's pipe entrance Ngang and going down at it sets nextLevel to 12.
		pipe.typeMatCong = TypeMatCong.Ngang;
		Place(34, 1.8f);
		Do("press ButtonDown", "frames 1", "release ButtonDown");
		Assert.Equal(12, GameContex.nextLevel);
	}
}
