/*
 * Drives whole runs through the Play harness. Each test reaches a running level with ToLevel,
 * moves the hero with Place or typed key and button commands, and advances frames. It then checks
 * GameContex counters, HUD label text and the current scene. The Play constructor resets the
 * static GameContex, so any value a test sets before ToLevel carries into the level.
 */
using UnityEngine;
using Xunit;

public class FlowTests : Play
{
	/// <summary>
	/// Scene name expected after a life is lost or Home is clicked; it is compared
	/// encoded-and-decoded, never written out.
	/// </summary>
	static string Ready {
		get { return D("GwsJB0g="); }
	}

	[Fact]
	public void AFallCostsALifeAndReturnsToTheReadyScreen()
	{
		ToLevel();
		// At x 27 the hero must come to harm without input, since 80 frames later playerDie is
		// asserted.
		Place(27);
		Do("frames 80");
		Assert.True(Hero.GetComponent<PlayerController>().playerDie);
		// Lives fall from the 3 the Play constructor sets to 2, and the label shows the same
		// count.
		Assert.Equal(2, GameContex.numLifes);
		Assert.Equal(D("MU4=") + 2, Text("textLife"));
		Do("frames 90");
		Assert.Equal(Ready, Scene);
		Assert.Equal(1, GameContex.curLevel);
	}

	[Fact]
	public void WithNoLifeLeftTheAdOfferBuysOneBack()
	{
		// With one life the fall takes the last, so after 170 frames the ad popup shows in place
		// of the ready screen, hides the move buttons and counts one offer.
		GameContex.numLifes = 1;
		GameContex.numCoin = 7;
		ToLevel();
		Place(27);
		Do("frames 170");
		Assert.True(Shown("PopupUnityAds"));
		Assert.False(Shown("moveButton_Parent"));
		Assert.Equal(1, GameContex.numShowUnityads);

		// Closing the popup keeps the level scene and puts numLifes back to 1. The label's prefix
		// differs until 80 frames pass, and coins stay at 7, so the life is not paid in coins.
		Do("click MainScene ClosePopupUnityAds", "frames 2");
		Assert.Equal(D("BA8BDQ=="), Scene);
		Assert.Equal(1, GameContex.numLifes);
		Assert.Equal(D("MU5Y"), Text("textLife"));
		Do("frames 80");
		Assert.Equal(D("MU4=") + 1, Text("textLife"));
		Assert.Equal(7, GameContex.numCoin);
	}

	[Fact]
	public void PipeTakesTheHeroInAndSetsTheNextLevel()
	{
		ToLevel();
		// At y 1.8 the hero stands on the pipe, where ButtonDown appears. RightArrow is held so
		// that x staying at 34 proves isStopClick blocks movement while he descends.
		Place(34, 1.8f);
		Assert.True(Shown("ButtonDown"));
		Do("press ButtonDown", "frames 1", "release ButtonDown", "key RightArrow");
		Assert.Equal(3, GameContex.nextLevel);
		Assert.True(Main.isStopClick);
		Do("frames 90");
		Assert.True(Shown("PopupWin"));
		Assert.True(Hero.position.y < 1);
		Assert.Equal(34, Hero.position.x);
		Do("unkey RightArrow");
		// ButtonNext makes curLevel the nextLevel set by the pipe, 3, and the level3 object shows.
		Do("click PopupWin ButtonNext", "frames 2");
		Assert.Equal(3, GameContex.curLevel);
		Assert.True(Shown("level3"));
	}

	[Fact]
	public void FlagSlidesDownAndTheWinPopupLeadsOn()
	{
		ToLevel();
		// Clears captured output so that only sounds from touching the flag are checked next.
		Printed();
		Place(39.8f);
		Assert.Contains("AudioSource plays " + D("AgsHIF4="), Printed());
		Assert.Equal(2, GameContex.nextLevel);
		// The flag is looked up before frames pass, so its position can be followed as it slides.
		Transform flag = Obj(D("BQ8rDH1WPwsE") + 1).transform;
		Do("frames 90");
		Assert.True(Shown("PopupWin") && Shown("effectWinObj"));
		Assert.True(flag.position.y < 5);
		Do("frames 600");
		// After 600 more frames the flag rests between 0.13 and 0.16 in y.
		Assert.InRange(flag.position.y, 0.13f, 0.16f);

		Do("click PopupWin ButtonNext", "frames 2");
		Assert.True(Shown("level2"));
		// Reopening PopupWin lets Restart and Home each be tried from the same level.
		Do("open PopupWin", "click PopupWin ButtonRestart", "frames 2");
		Assert.True(Shown("level2"));
		Do("open PopupWin", "click PopupWin ButtonHome", "frames 1");
		Assert.Equal(Ready, Scene);
	}

	[Fact]
	public void PauseFreezesTheLevelAndItsButtonsLeadOn()
	{
		ToLevel();
		Do("click MainButton ButtonPause");
		Assert.True(Shown("PopupPause") && !Shown("moveButton_Parent"));
		// Pausing sets timeScale to 0, so 30 frames of held RightArrow leave the hero at his
		// starting x of -2.
		Assert.Equal(0, Time.timeScale);
		Do("frames 1", "key RightArrow", "frames 30");
		Assert.Equal(-2, Hero.position.x);
		Assert.Equal(D("BSs+Jn0T") + 1, Text("lNumLevels"));
		Do("click PopupPause ButtonResume", "frames 30", "unkey RightArrow");
		Assert.True(Hero.position.x > -2);
		Assert.True(!Shown("PopupPause") && Shown("moveButton_Parent"));

		GameContex.numCoin = 9;
		GameContex.numScore = 900;
		// Restart from pause zeroes coins and score and sets timeScale back to 1.
		Do("click MainButton ButtonPause", "click PopupPause ButtonRestart", "frames 2");
		Assert.Equal((0, 0, 1), (GameContex.numCoin, GameContex.numScore, Time.timeScale));
		// Escape opens the pause popup just as its button does.
		Do("key Escape", "frames 1", "unkey Escape");
		Assert.True(Shown("PopupPause") && !Shown("moveButton_Parent"));
		Do("click PopupPause ButtonNewGame", "frames 2");
		Assert.True(Shown("level1") && !Shown("PopupPause"));
		Do("click MainButton Btn_Reset", "frames 2");
		Assert.Equal(D("BA8BDQ=="), Scene);
		Do("open PopupPause", "click PopupPause ButtonHome", "frames 1");
		Assert.Equal(Ready, Scene);
	}
}
