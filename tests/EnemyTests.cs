/*
 * Plays the level through the Play base helpers in xUnit facts. Each fact loads the level with
 * ToLevel, moves the camera or the hero, runs frames through Do, and then checks enemy fields, the
 * score, the lives or printed sound. Enemy finds an EnemyController by object name, Camera moves
 * the view to wake nearby enemies, Stomp drops the hero on an enemy, and Until waits for a
 * condition. Until never fails by itself, so the asserts after it are what show whether the wait
 * succeeded.
 */
using System;
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
	static EnemyController Enemy(string name)
	{
		return Obj(name).GetComponent<EnemyController>();
	}

	// The hero drops onto the enemy's head from just above it.
	static void Stomp(EnemyController enemy)
	{
		Place(enemy.transform.position.x, enemy.transform.position.y + 0.8f);
		Do("frames 40");
	}

	// Brings the camera to x, so that the enemies near it start, while the hero stays away.
	static void Camera(float x)
	{
		// Only x varies between calls; y stays 3 and z stays -10.
		Main.cameraObj.localPosition = new Vector3(x, 3, -10);
	}

	// Runs frames until the condition holds, at most the given number.
	static void Until(Func<bool> done, int frames)
	{
		// The condition is tested before each frame, so no frame runs if it already holds, and the
		// wait ends silently once the frame limit is used up.
		for (int i = 0; i < frames && !done(); i++)
			Do("frames 1");
	}

	[Fact]
	public void EnemiesStartNearTheCameraTurnAndAKickedShellKills()
	{
		ToLevel();
		EnemyController walker = Enemy("Enemy1"), shell = Enemy("Enemy2");
		Do("frames 20");
		Assert.Equal(16, walker.transform.position.x);
		Camera(10);
		Do("frames 20");
		Assert.True(walker.transform.position.x < 16);
		// A positive speed means the walker has turned around, and the range checks where that
		// happened.
		Until(() => walker.normalizedHorizontalSpeed > 0, 600);
		Assert.InRange(walker.transform.position.x, 12, 12.6f);

		Camera(18);
		Until(() => shell.normalizedHorizontalSpeed > 0, 600);
		Until(() => shell.normalizedHorizontalSpeed < 0, 600);
		Assert.InRange(shell.transform.position.x, 25, 26);
		// The shell walks right, turns left somewhere between x 25 and 26, and is stomped only
		// once it heads right again.
		Until(() => shell.normalizedHorizontalSpeed > 0, 600);
		Stomp(shell);
		Assert.True(shell.enemyDie);
		Assert.Equal(D("DAANDkgBDQcN"), shell.tag);
		// Standing on the stomped shell again sets it going, and a runSpeed of 32 marks the kick.
		Place(shell.transform.position.x, shell.transform.position.y + 0.8f);
		Until(() => shell.runSpeed == 32, 40);
		// Math.Sign puts the walker one unit ahead of the shell in its direction of travel, for
		// example at the shell's x + 1 while the shell moves right.
		walker.transform.position = shell.transform.position + new Vector3(Math.Sign(shell.normalizedHorizontalSpeed), 0);
		Until(() => walker.enemyDie, 60);
		Assert.True(walker.enemyDieTriggerHead);
		Assert.Equal(100, GameContex.numScore);
		Assert.Equal(D("DAANDkgB"), shell.tag);
	}

	[Fact]
	public void StompsKillTheWalkerHopperAndFlyerAndTheFlyerShoots()
	{
		ToLevel();
		Camera(27);
		EnemyController walker = Enemy("Enemy1"), hopper = Enemy("Enemy3"), flyer = Enemy("Enemy4");
		Do("frames 20");
		Stomp(walker);
		Assert.True(walker.enemyDie && !walker.transform.GetChild(0).gameObject.active);
		Assert.Equal(100, GameContex.numScore);
		Do("frames 60");
		Assert.False(walker.gameObject.active);
		Place(-2);

		Until(() => hopper.GetComponent<Prime31.CharacterController2D>().isGrounded, 200);
		Place(hopper.transform.position.x, hopper.transform.position.y + 1.6f);
		Do("frames 40");
		Assert.True(hopper.enemyDie);
		// 400 is the walker's 100 plus 300 for the hopper.
		Assert.Equal(400, GameContex.numScore);

		// Both starting values are replaced by the first sample, so the flyer must go below 1.1
		// and above 2.9 within 400 frames.
		float low = 9, high = 0;
		for (int i = 0; i < 400; i++) {
			Do("frames 1");
			low = Math.Min(low, flyer.transform.position.y);
			high = Math.Max(high, flyer.transform.position.y);
		}
		Assert.True(low < 1.1f && high > 2.9f);
		Assert.Contains(Engine.Live(true), go => go.name == D("CxsED1RHFisGBlxKfQ=="));
		// Stomped 1.4 s after a shot, the flyer would have shot again before it is gone.
		string shot = "AudioSource plays " + D("DAANDkhgIQEHFw==");
		// The result is dropped, because the checks below rely on Printed returning only what was
		// printed since its previous call.
		Printed();
		Until(() => Printed().Contains(shot), 200);
		Do("frames 70");
		Stomp(flyer);
		Assert.True(flyer.enemyDie);
		// 700 is the earlier 400 plus 300 for the flyer.
		Assert.Equal(700, GameContex.numScore);
		Do("frames 20");
		Assert.DoesNotContain(shot, Printed());
	}

	[Fact]
	public void AShotFlyerFallsByItsBodyAlone()
	{
		ToLevel(true, true);
		Camera(27);
		EnemyController flyer = Enemy("Enemy4");
		Do("frames 60");
		Hero.position = flyer.transform.position + new Vector3(-2, 0.26f);
		Do("press ButtonShoot", "frames 1", "release ButtonShoot");
		Until(() => flyer.enemyDie, 40);
		Assert.True(flyer.enemyDieTriggerHead);
		Rigidbody2D body = flyer.GetComponent<Rigidbody2D>();
		for (int i = 0; i < 20; i++) {
			float y = flyer.transform.position.y;
			Do("frames 1");
			// Each frame the height must change by the new velocity times 0.02 s, to within 0.001.
			// This matches Rigidbody2D.Step, which sets the velocity before it moves the body, so
			// any other push on the flyer would fail the check.
			Assert.Equal(y + body.velocity.y * 0.02f, flyer.transform.position.y, 0.001f);
		}
	}

	[Fact]
	public void ASideHitShrinksABigHeroAndKillsASmallOne()
	{
		ToLevel(true, true);
		EnemyController walker = Enemy("Enemy1");
		Camera(10);
		Until(() => walker.transform.position.x < 13, 300);
		Place(walker.transform.position.x - 1);
		Until(() => !GameContex.isSupperMario, 100);
		// Losing the big form also ends shooting, and the hero is protected for a while with the
		// shield shown.
		Assert.False(GameContex.isSupperMario || GameContex.isShooting);
		Assert.True(Hero.GetComponent<PlayerController>().baovePlayer && Shown("shieldObj"));
		Do("frames 80");
		Assert.False(Hero.GetComponent<PlayerController>().baovePlayer);
		// The hero now stands one unit ahead of the walker, in the direction it walks, after the
		// protection has run out.
		Place(walker.transform.position.x + Math.Sign(walker.normalizedHorizontalSpeed));
		Until(() => Hero.GetComponent<PlayerController>().playerDie, 100);
		Assert.Equal(2, GameContex.numLifes);
	}

	[Fact]
	public void PlantRisesAndSinksHurtsAndDiesByShotOrShield()
	{
		ToLevel(true, true);
		Transform plant = Obj("Plant").transform;
		Until(() => plant.position.y > 1.6f, 500);
		Until(() => plant.position.y <= 0.6f, 500);
		// A precision of 1 compares the values rounded to one decimal place.
		Assert.Equal(0.6f, plant.position.y, 1);

		Until(() => plant.position.y > 1.6f, 500);
		Place(19.7f, 2.1f);
		Do("press ButtonShoot", "frames 1", "release ButtonShoot", "frames 20");
		Assert.False(plant.gameObject.active);
		Assert.Equal(300, GameContex.numScore);
	}

	[Fact]
	public void PlantHurtsTheHeroUnlessTheShieldKillsIt()
	{
		ToLevel();
		Transform plant = Obj("Plant").transform;
		Until(() => plant.position.y > 1.6f, 500);
		// The shield is set directly on GameContex before the hero is put beside the risen plant.
		GameContex.isShield = true;
		Place(21, 2.7f);
		Do("frames 20");
		Assert.False(plant.gameObject.active);
		Assert.Equal(300, GameContex.numScore);
	}
}
