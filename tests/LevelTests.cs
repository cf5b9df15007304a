/*
 * Checks what happens inside a level. It covers the HUD and countdown, running, jumping and camera
 * follow, bumping blocks from below, items from question blocks, the coin-to-life rule and
 * power-ups. Tests place the hero at fixed x positions on level 1 and read GameContex counters and
 * spawned objects under Main.Ins_Obj_Parent after a jump. Values seeded before ToLevel appear on
 * the HUD.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void LevelShowsTheHudAndItsLevelAndCountsDown()
	{
		GameContex.numLifes = 2;
		GameContex.numCoin = 12;
		GameContex.numScore = 50;
		ToLevel();
		Assert.Equal(D("eV5YUw==") + 50, Text("textScore"));
		Assert.Equal(D("MU4=") + 12, Text("textCoin"));
		Assert.Equal(D("MU4=") + 2, Text("textLife"));
		Assert.True(Shown("level1"));
		Assert.False(Shown("level2") || Shown("levelFake"));
		Do("frames 140");
		// The countdown starts at 200 and is down by two after 140 frames.
		Assert.Equal("198", Text("textTime"));
	}

	[Fact]
	public void HeroRunsJumpsAndTheCameraFollowsForwardOnly()
	{
		ToLevel();
		Do("key RightArrow", "frames 50", "unkey RightArrow", "frames 10");
		float camera = Main.cameraObj.position.x;
		// Running right moves the camera with the hero, so both share the same x.
		Assert.True(camera > 0 && Hero.position.x == camera);
		Do("key LeftArrow", "frames 200", "unkey LeftArrow", "frames 10");
		// Walking left never pulls the camera back. The hero stops 4.4 behind it: with the camera
		// at 5 he halts at 0.6, checked to three decimals.
		Assert.Equal(camera, Main.cameraObj.position.x);
		Assert.Equal(camera - 4.5f + 0.1f, Hero.position.x, 3);
		Do("press ButtonRight", "frames 50", "release ButtonRight");
		Assert.True(Hero.position.x > camera - 3);

		// A single tap on UpArrow gives the baseline height. ButtonJump tapped once must match it
		// exactly. A second tap 10 frames later, or holding for 30 frames, must go over 0.1
		// higher.
		float single = Peak("key UpArrow", "frames 1", "unkey UpArrow");
		Assert.True(single > 1.9f);
		Assert.Equal(single, Peak("press ButtonJump", "frames 1", "release ButtonJump"));
		Assert.True(Peak("press ButtonJump", "frames 1", "release ButtonJump", "frames 10", "press ButtonJump", "frames 1", "release ButtonJump") > single + 0.1f);
		Assert.True(Peak("press ButtonJump", "frames 30", "release ButtonJump") > single + 0.1f);
	}

	// The highest the hero gets, from these commands until he has landed again.
	static float Peak(params string[] commands)
	{
		// Starting at 0 keeps the result at or above ground level even if the hero never rises.
		float peak = 0;
		foreach (string command in commands) {
			// Height is read after each command too, so a peak reached during the commands
			// themselves counts.
			Do(command);
			peak = System.Math.Max(peak, Hero.position.y);
		}
		// 150 frames are taken to be enough for any of these jumps to land.
		for (int i = 0; i < 150; i++) {
			Do("frames 1");
			peak = System.Math.Max(peak, Hero.position.y);
		}
		return peak;
	}

	[Fact]
	public void BumpsPayCoinsAndABigHeroBreaksBricks()
	{
		ToLevel();
		Place(1);
		Printed();
		Jump();
		// Jumping at x 1 while small plays a bump sound but pays no coin.
		Assert.Contains("AudioSource plays " + D("BwEcPGVBIAkPBkNsCxwBAFo="), Printed());
		Assert.Equal(0, GameContex.numCoin);

		Place(5);
		// The block at x 5 pays 1 coin and 200 score, with a floating "200" text. After 60 frames
		// its sprite is brick_used, and another bump pays nothing.
		Jump(30);
		Assert.Equal((1, 200), (GameContex.numCoin, GameContex.numScore));
		Assert.Contains(Engine.Live(false), go => go.GetComponent<tk2dTextMesh>()?.text == "200");
		Do("frames 60");
		Assert.Equal("brick_used", Obj("QuestionCoin").GetComponent<tk2dSprite>().spriteName);
		Jump();
		Assert.Equal(1, GameContex.numCoin);

		// Once big, the bump at x 1 pays a coin and 200 more (total 400). Breaking the brick at x
		// 3 adds 50 (450) and removes it.
		GameContex.isSupperMario = true;
		Place(1);
		Jump();
		Assert.Equal((2, 400), (GameContex.numCoin, GameContex.numScore));
		Place(3);
		Jump();
		Assert.Equal(450, GameContex.numScore);
		Assert.False(Shown("Brick"));
	}

	[Fact]
	public void QuestionBlocksGiveItemsAndABumpHitsWhatStandsOnTheBrick()
	{
		ToLevel();
		Place(7);
		Jump(30);
		// The mushroom is the first item spawned under Ins_Obj_Parent. It and Enemy1 are set just
		// above the brick at x 3, so the bump from below kills the enemy and flips the mushroom's
		// localScale.x sign.
		Transform mushroom = Main.Ins_Obj_Parent.transform.GetChild(0), enemy = Obj("Enemy1").transform;
		Assert.Equal("Mushroom", mushroom.name);
		mushroom.position = new Vector3(3, 3.22f);
		enemy.position = new Vector3(3, 3.25f);
		Place(3);
		float facing = mushroom.localScale.x;
		Jump(30);
		Assert.True(enemy.GetComponent<EnemyController>().enemyDieTriggerHead);
		Assert.Equal(-facing, mushroom.localScale.x);

		Place(14);
		Jump(30);
		// The block at x 14 spawns a Star as the second item, and the block at x 9 gives a Flower
		// to a big hero.
		Assert.Equal("Star", Main.Ins_Obj_Parent.transform.GetChild(1).name);
		GameContex.isSupperMario = true;
		Place(9);
		Jump(30);
		Assert.Equal("Flower", Main.Ins_Obj_Parent.transform.GetChild(2).name);
		Do("frames 60");
		Assert.Equal("brick_used", Obj("QuestionFlower").GetComponent<tk2dSprite>().spriteName);
		// Bumping the used block again spawns nothing, so the count stays at 3.
		Jump(60);
		Assert.Equal(3, Main.Ins_Obj_Parent.transform.childCount);
	}

	[Fact]
	public void TheThirtiethCoinBecomesALife()
	{
		// The 30th coin wraps the count to 0 and raises lives from 3 to 4. An s1Up child sits on
		// textCoin and is gone after 120 frames.
		GameContex.numCoin = 29;
		ToLevel();
		Place(5);
		Jump(30);
		Assert.Equal((0, 4), (GameContex.numCoin, GameContex.numLifes));
		Assert.Equal(D("MU5Y") + 0, Text("textCoin"));
		Assert.Equal(D("MU4=") + 4, Text("textLife"));
		Assert.Equal("s1Up", Obj("textCoin").transform.GetChild(0).name);
		Do("frames 120");
		Assert.Equal(0, Obj("textCoin").transform.childCount);
	}

	[Fact]
	public void PowerUpsGrowArmAndShieldTheHero()
	{
		ToLevel();
		Place(7);
		// The mushroom from x 7 makes the hero big for 1000 points.
		Jump(60);
		Assert.True(GameContex.isSupperMario);
		Assert.Equal(1000, GameContex.numScore);

		Place(9);
		Jump(120);
		// Moving up to y 3 at x 9 reaches the flower. It grants shooting and its button and brings
		// the score to 2000.
		Place(9, 3);
		Assert.True(GameContex.isShooting && Shown("ButtonShoot"));
		Assert.Equal(2000, GameContex.numScore);

		Place(12.6f);
		// A shot from x 12.6 kills Enemy1 for 100 points.
		Do("frames 20", "press ButtonShoot", "frames 1", "release ButtonShoot", "frames 80");
		Assert.True(Obj("Enemy1").GetComponent<EnemyController>().enemyDieTriggerHead);
		Assert.Equal(2100, GameContex.numScore);

		Place(14.2f);
		Jump(60);
		Assert.True(GameContex.isShield);
		Assert.Equal(3100, GameContex.numScore);
		// The star's shield still holds after 760 frames but is gone within 60 more.
		Do("frames 760");
		Assert.True(GameContex.isShield);
		Do("frames 60");
		Assert.False(GameContex.isShield);
	}
}
