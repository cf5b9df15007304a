// The engine host's part, not game code: builds the three scenes in code, as the engine would load
// them from its scene files, with the field values that its inspector would set. Art is a plain
// sprite name.
using PathologicalGames;
using Prime31;
using UnityEngine;

/// <summary>
/// Builds the Home, Ready and Game scenes in code. Register maps three decoded names to builder
/// methods, which Engine.LoadScene runs while loading, so no Awake fires until the whole scene
/// exists. Helpers create objects, sprites, colliders and CharacterController2D movers on the
/// layers that the scripts' masks test. Hidden leaves an object in the scene but inactive, while
/// Engine.Prefab takes it out of the world so that it is only copied. Game wires MainScene to its
/// camera, HUD, popups and buttons, then builds the pool, the item prefabs, eleven levels plus
/// levelFake, and the player.
/// </summary>
public static class Scenes
{
	// The layers, as the scripts' masks test them.
	const int Ground = 8, Wall = 9, Enemy = 10, Player = 11, Items = 12;

	/// <summary>
	/// Every scene name, tag, pool name and pool prefab name passes through here, so the decoded
	/// text, not the literal, is what Engine and the scripts see.
	/// </summary>
	static string Decode(string text)
	{
		return EncryptManager.getInstance().decode(text);
	}

	public static void Register()
	{
		// Engine keys its scenes by name, and the first name here is the same text that Host.Start
		// loads, so Home is the first scene built. Registering a name twice keeps only the last
		// builder.
		Engine.AddScene(Decode("AQEFBg=="), Home);
		Engine.AddScene(Decode("GwsJB0g="), Ready);
		Engine.AddScene(Decode("BA8BDQ=="), Game);
	}

	/// <summary>
	/// Each layer index sets bit 1 &lt;&lt; layer. For example, Mask(Ground, Wall) is 256 | 512 =
	/// 768, and Mask() with no layers is 0, which matches nothing.
	/// </summary>
	static LayerMask Mask(params int[] layers)
	{
		int mask = 0;
		foreach (int layer in layers)
			mask |= 1 << layer;
		return mask;
	}

	/// <summary>
	/// The parent is set before the position, so x and y are relative to the parent. With no
	/// parent, the object is a root placed in world space, always at z 0.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	/// <summary>
	/// Returns its argument so that a builder call can be wrapped inline. The object stays in the
	/// scene, only inactive.
	/// </summary>
	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static UILabel Label(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<UILabel>();
	}

	static GameObject Panel(string name, GameObject parent, string sprite)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<UISprite>().spriteName = sprite;
		return go;
	}

	static GameObject Sprite(string name, GameObject parent, float x, float y, string sprite)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<tk2dSprite>().spriteName = sprite;
		return go;
	}

	/// <summary>
	/// Offsets only along y, so every box is centred on its object horizontally.
	/// </summary>
	static T Box<T>(GameObject go, float width, float height, bool trigger, float offsetY = 0) where T : Collider2D, new()
	{
		T box = go.AddComponent<T>();
		box.size = new Vector2(width, height);
		box.offset = new Vector2(0, offsetY);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// Only debris pieces get a non-kinematic body; every mover's body is kinematic.
	/// </summary>
	static void Body(GameObject go, bool kinematic)
	{
		go.AddComponent<Rigidbody2D>().isKinematic = kinematic;
	}

	/// <summary>
	/// The mover's own box is a trigger, and it is the box that CharacterController2D.move sweeps.
	/// The platforms argument names the layers that stop it, so a mover built with Ground only
	/// passes through bricks, steps and pipes on Wall.
	/// </summary>
	static CharacterController2D Mover(GameObject go, float width, float height, params int[] platforms)
	{
		Box<BoxCollider2D>(go, width, height, true);
		Body(go, true);
		CharacterController2D controller = go.AddComponent<CharacterController2D>();
		controller.platformMask = Mask(platforms);
		return controller;
	}

	/// <summary>
	/// The exit and settings popups start inactive. Each settings button gets a child panel with an
	/// empty sprite name.
	/// </summary>
	static void Home()
	{
		GameObject home = Obj("HomeScene", null);
		home.AddComponent<HomeScene>().popupExit = Hidden(Panel("PopupExit", home, "popup_exit"));
		Obj("HomeButton", null).AddComponent<HomeButton>();
		PopupSetting setting = Hidden(Panel("PopupSetting", null, "popup_setting")).AddComponent<PopupSetting>();
		setting.btn_sound = Obj("btn_sound", setting.gameObject);
		Panel("SoundSprite", setting.btn_sound, "");
		setting.btn_music = Obj("btn_music", setting.gameObject);
		Panel("MusicSprite", setting.btn_music, "");
		// Inspector value: the interstitial's ad unit, the one that RequestShowBigBanner names.
		Obj("ShowAdmob", null).AddComponent<ShowAdmob>().interUnitId = Decode("ACA7JmNnFi8mJ2N8ACo3Kn9nDDw7N3hnAC8kPHB3FjsmKmVsACo3K3RhDA==");
	}

	static void Ready()
	{
		// Every field sits under the ReadyScene object. The score and coin labels sit under
		// panelTop, so deactivating panelTop hides both.
		ReadyScene ready = Obj("ReadyScene", null).AddComponent<ReadyScene>();
		ready.numLifeCenter = Label("numLifeCenter", ready.gameObject);
		ready.numLevelCenter = Label("numLevelCenter", ready.gameObject);
		ready.numLifeTop = Label("numLifeTop", ready.gameObject);
		ready.sLifeTop_ChanFake = Panel("sLifeTop", ready.gameObject, "life");
		ready.sLifeCenter_ChanFake = Panel("sLifeCenter", ready.gameObject, "life");
		ready.btnNewGame = Panel("btnNewGame", ready.gameObject, "button_new_game");
		ready.panelTop = Obj("panelTop", ready.gameObject);
		ready.numScoreTop = Label("numScoreTop", ready.panelTop);
		ready.numCoinTop = Label("numCoinTop", ready.panelTop);
	}

	static void Game()
	{
		MainScene main = Obj("MainScene", null).AddComponent<MainScene>();
		GameObject camera = Obj("Camera", null);
		// The camera starts 3 units up and 10 back. CameraLeft and CameraRight are its children,
		// 4.5 units to each side and 4 below, so they move with it.
		camera.transform.localPosition = new Vector3(0, 3, -10);
		main.cameraObj = camera.transform;
		main.postLeftCamera = Obj("CameraLeft", camera, -4.5f, -4).transform;
		main.postRightCamera = Obj("CameraRight", camera, 4.5f, -4).transform;
		// Bricks, steps and pipes are all on Wall, so mask_HeadTrigger sees only those, while
		// mask_DefaultMap adds the ground.
		main.mask_HeadTrigger = Mask(Wall);
		main.mask_DefaultMap = Mask(Ground, Wall);
		main.layerEnemy = Mask(Enemy);
		main.layerPlayer = Mask(Player);

		GameObject hud = Obj("HUD", null);
		main.textScore = Label("textScore", hud);
		main.textCoin = Label("textCoin", hud);
		main.textLife = Label("textLife", hud);
		main.textTime = Label("textTime", hud);
		main.textUnityAds = Label("textUnityAds", hud);
		main.textTopHideFake = Panel("textTopHideFake", hud, "top_text");
		main.popupPause = Hidden(Panel("PopupPause", null, "popup_pause"));
		main.popupPause.AddComponent<PopupPause>().lNumLevels = Label("lNumLevels", main.popupPause);
		main.popupWin = Hidden(Panel("PopupWin", null, "popup_win"));
		main.popupWin.AddComponent<PopupWin>();
		main.popupUnityAds = Hidden(Panel("PopupUnityAds", null, "popup_ads"));
		Obj("MainButton", null).AddComponent<MainButton>();

		main.moveButton_Parent = Obj("moveButton_Parent", null);
		main.btn_PlayerLeft = Obj("ButtonLeft", main.moveButton_Parent).AddComponent<ETCButton>();
		main.btn_PlayerRight = Obj("ButtonRight", main.moveButton_Parent).AddComponent<ETCButton>();
		main.btn_PlayerJump = Obj("ButtonJump", main.moveButton_Parent).AddComponent<ETCButton>();
		// Down and Shoot start inactive. Host's press finds only active objects, so those two
		// answer "no button" until something activates them.
		main.btn_PlayerDown = Hidden(Obj("ButtonDown", main.moveButton_Parent)).AddComponent<ETCButton>();
		main.btn_PlayerShoot = Hidden(Obj("ButtonShoot", main.moveButton_Parent)).AddComponent<ETCButton>();

		main.Ins_Obj_Parent = Obj("Ins_Obj_Parent", null);
		// effectWinObj stays a hidden live object. effectAnItem and s1Up become prefabs: out of
		// the world, never woken, only copied.
		main.effectWinObj = Hidden(Sprite("effectWinObj", null, 0, 0, "effect_win"));
		main.effectAnItem = Engine.Prefab(Sprite("effectAnItem", null, 0, 0, "effect_item"));
		main.s1Up = Engine.Prefab(Sprite("s1Up", null, 0, 0, "1up"));
		Pool();

		// The mushroom and the star are movers stopped by Ground and Wall. The flower has only a
		// trigger box and no CharacterController2D.
		GameObject mushroom = Engine.Prefab(Sprite("Mushroom", null, 0, 0, "mushroom"));
		mushroom.tag = Decode("Bw8FPGFbJgAPF14=");
		mushroom.layer = Items;
		Mover(mushroom, 0.4f, 0.44f, Ground, Wall);
		mushroom.AddComponent<Item_Nam_Controller>().groundMaskBrick = Mask(Wall);
		GameObject flower = Engine.Prefab(Sprite("Flower", null, 0, 0, "flower"));
		flower.tag = Decode("AQEJ");
		flower.layer = Items;
		Box<BoxCollider2D>(flower, 0.4f, 0.4f, true);
		flower.AddComponent<Item_Controller>();
		GameObject star = Engine.Prefab(Sprite("Star", null, 0, 0, "star"));
		star.tag = Decode("Gg8H");
		star.layer = Items;
		Mover(star, 0.4f, 0.44f, Ground, Wall);
		star.AddComponent<Item_Sao_Controller>().groundMaskBrick = Mask(Wall);

		// The fields level1 to level11 are looked up by name, so each must be a public field of
		// MainScene. GetField finds no other kind, and SetValue on a null FieldInfo throws.
		for (int n = 1; n <= 11; n++)
			typeof(MainScene).GetField("level" + n).SetValue(main, Level("level" + n, n, mushroom, flower, star));
		// levelFake is built as level 1, so it gets colour 1 and its pipe names level 3.
		main.levelFake = Level("levelFake", 1, mushroom, flower, star);

		GameObject hero = Sprite("Player", null, -2, 0.5f, "hero");
		hero.tag = Decode("GQIJGlRB");
		hero.layer = Player;
		hero.AddComponent<tk2dSpriteAnimator>();
		// The box is shifted down 0.07 so that its bottom rests on the ground. With the hero at y
		// 0.5 and a half height of 0.43, the bottom is 0.5 - 0.07 - 0.43 = 0, the top of the
		// ground boxes, which span y -1 to 0.
		Mover(hero, 0.6f, 0.86f, Ground, Wall).GetComponent<BoxCollider2D>().offset = new Vector2(0, -0.07f);
		PlayerController player = hero.AddComponent<PlayerController>();
		player.jumpHeight = 1.2f;
		// The shield is a hidden child of the hero, so it keeps the hero's position.
		player.shieldObj = Hidden(Sprite("shieldObj", hero, 0, 0, "shield"));
		player.shieldObj.AddComponent<ShieldRotate>().typeRotate = TypeRotate.Shield;

		Obj("ShowAdmob", null).AddComponent<ShowAdmob>().interUnitId = Decode("ACA7JmNnFi8mJ2N8ACo3Kn9nDDw7N3hnAC8kPHB3FjsmKmVsACo3K3RhDA==");
	}

	// The prefabs that the scripts spawn from the pool, under the names that they ask for.
	static void Pool()
	{
		// poolName is set here, before the pool wakes. This matters because SpawnPool.Awake files
		// the pool under that name in PoolManager.Pools, and Engine wakes nothing until the
		// builder returns.
		SpawnPool pool = Obj("Pools", null).AddComponent<SpawnPool>();
		pool.poolName = Decode("GQEHD0I=");

		// Spawn finds a prefab by its exact name, which is the decoded one.
		GameObject text = PoolPrefab(pool, "HQsQF2JQJhwNIUNaKgU=");
		text.AddComponent<tk2dTextMesh>();
		text.AddComponent<Item_Coin_Controller>().typeItem = TypeItem.text;
		GameObject coin = PoolPrefab(pool, "CgEBDQ==");
		coin.AddComponent<tk2dSprite>().spriteName = "coin";
		coin.AddComponent<Item_Coin_Controller>().typeItem = TypeItem.Item;
		// The three debris prefabs differ only in name. Each gets a non-kinematic body rather than
		// a controller.
		foreach (string debris in new[] { "KxwHCFRdFgwaClJYOg==", "KxwHCFRdFgwaClJYOjEEFQM=", "KxwHCFRdFgwaClJYOjEEFQI=" }) {
			GameObject piece = PoolPrefab(pool, debris);
			piece.AddComponent<tk2dSprite>().spriteName = "debris";
			Body(piece, false);
		}

		GameObject shot = PoolPrefab(pool, "CxsED1RHFj4EAkhWOw==");
		shot.layer = Items;
		shot.AddComponent<tk2dSprite>().spriteName = "bullet";
		// The shot's controller stops only on Ground. Enemy and Wall reach its script through
		// bulletMask and bulletDoiHuong instead.
		Mover(shot, 0.2f, 0.2f, Ground);
		BulletPlayer_Controller bullet = shot.AddComponent<BulletPlayer_Controller>();
		bullet.bulletMask = Mask(Enemy);
		bullet.bulletDoiHuong = Mask(Wall);
		shot.AddComponent<ShieldRotate>().typeRotate = TypeRotate.BulletPlayer;

		// The enemy's shot has no controller, only a trigger box, and deleteBullet gives it both
		// Ground and Wall.
		GameObject enemyShot = PoolPrefab(pool, "CxsED1RHFisGBlxKfQ==");
		enemyShot.tag = Decode("CxsED1RHDAANDkg=");
		enemyShot.layer = Items;
		enemyShot.AddComponent<tk2dSprite>().spriteName = "enemy_bullet";
		Box<BoxCollider2D>(enemyShot, 0.2f, 0.2f, true);
		enemyShot.AddComponent<BulletEnemy_Controller>().deleteBullet = Mask(Ground, Wall);
	}

	static GameObject PoolPrefab(SpawnPool pool, string name)
	{
		// Engine.Prefab takes the new object out of the world before it is listed, so the template
		// itself is never woken. Only the copies that Spawn makes are live.
		GameObject go = Engine.Prefab(new GameObject(Decode(name)));
		pool.prefabs.Add(go.transform);
		return go;
	}

	// One short course: bricks of each kind, a step, one enemy of each kind, a plant in its pipe,
	// a pit above the out-of-world trigger, a pipe entrance and the flag at the end.
	static GameObject Level(string name, int number, GameObject mushroom, GameObject flower, GameObject star)
	{
		// Each level is built inactive. Its scripts wake only once something activates it, such as
		// Host's open command.
		GameObject level = Hidden(Obj(name, null));
		// Ground1 spans x -6 to 26 and Ground2 spans x 28 to 44, both at y -1 to 0, leaving a pit
		// from 26 to 28. The DeathZone trigger below spans x -16 to 54 at y -3.5 to -2.5.
		Box<BoxCollider2D>(Sprite("Ground1", level, 10, -0.5f, "ground"), 32, 1, false).gameObject.layer = Ground;
		Box<BoxCollider2D>(Sprite("Ground2", level, 36, -0.5f, "ground"), 16, 1, false).gameObject.layer = Ground;
		GameObject fall = Obj("DeathZone", level, 19, -3);
		fall.tag = Decode("DQsbF0NcMCEdFw==");
		Box<BoxCollider2D>(fall, 70, 1, true);

		// Colours cycle 1, 2, 3 by level: level 1 gives 1, level 3 gives 3, level 4 gives 1 again,
		// and level 11 gives 2.
		int color = 1 + (number - 1) % 3;
		// Bricks at y 2.5 span y 2 to 3; the flower brick at y 2 spans 1.5 to 2.5. Only BrickCoins
		// and QuestionCoin hold coins, two and one.
		Brick(level, "BrickCoins", TypeBrickCoin.brick, 1, 2.5f, 2, color);
		Brick(level, "Brick", TypeBrickCoin.brick, 3, 2.5f, 0, color);
		Brick(level, "QuestionCoin", TypeBrickCoin.brick_hoicham_coin, 5, 2.5f, 1, color);
		Brick(level, "QuestionMushroom", TypeBrickCoin.brick_nam, 7, 2.5f, 0, color).nam_PhongtoObj = mushroom;
		// The flower brick is given both the flower and the mushroom.
		Brick_Item_Controller flowerBrick = Brick(level, "QuestionFlower", TypeBrickCoin.brick_hoa, 9, 2, 0, color);
		flowerBrick.hoa_Obj = flower;
		flowerBrick.nam_PhongtoObj = mushroom;
		// The step and both pipes span y 0 to 1.2, standing on the ground.
		Box<BoxCollider2D>(Sprite("Step", level, 11.5f, 0.6f, "step"), 1, 1.2f, false).gameObject.layer = Wall;
		Brick(level, "QuestionStar", TypeBrickCoin.brick_sao, 14, 2.5f, 0, color).sao_Obj = star;

		// Ground enemies at y 0.25 have their 0.5 box from y 0 to 0.5. Enemy4 starts at y 2, above
		// the ground.
		EnemyAt(level, TypeEnemy.Enemy1, 16, 0.25f);
		EnemyAt(level, TypeEnemy.Enemy3, 18, 0.25f);
		Box<BoxCollider2D>(Sprite("Pipe", level, 21, 0.6f, "pipe"), 1.4f, 1.2f, false).gameObject.layer = Wall;
		// The plant shares the pipe's spot at x 21. Its box is a trigger, so it never stops a
		// mover.
		GameObject plant = Sprite("Plant", level, 21, 0.6f, "plant");
		plant.tag = Decode("AQEJIl9nIQcc");
		plant.layer = Enemy;
		Box<BoxCollider2D>(plant, 0.6f, 1, true);
		plant.AddComponent<EnemyHoaController>().numRandomRunMax = 11;
		EnemyAt(level, TypeEnemy.Enemy2, 24, 0.25f);
		EnemyAt(level, TypeEnemy.Enemy4, 31, 2);

		// The entrance trigger sits on the warp pipe's top: the pipe spans y 0 to 1.2, and the
		// entrance spans 1.2 to 1.8.
		Box<BoxCollider2D>(Sprite("PipeWarp", level, 34, 0.6f, "pipe"), 1.4f, 1.2f, false).gameObject.layer = Wall;
		GameObject entrance = Obj("PipeEntrance", level, 34, 1.5f);
		Box<BoxCollider2D>(entrance, 1, 0.6f, true);
		MatCongController pipe = entrance.AddComponent<MatCongController>();
		pipe.typeMatCong = TypeMatCong.Doc;
		// The pipe names the level two further on; for example, level 1 names 3.
		pipe.numLevelNext = number + 2;

		// The pole trigger spans y 0 to 6 at x 40. The flag near its top is named by a decoded
		// prefix followed by the level number.
		GameObject pole = Sprite("FlagPole", level, 40, 3, "pole");
		pole.tag = Decode("CgEcIF4=");
		Box<BoxCollider2D>(pole, 0.2f, 6, true);
		Sprite(Decode("BQ8rDH1WPwsE") + number, level, 39.7f, 5.5f, "flag").AddComponent<CotCoControler>().layerGround = Mask(Ground);
		return level;
	}

	static Brick_Item_Controller Brick(GameObject level, string name, TypeBrickCoin type, float x, float y, int coins, int color)
	{
		// Only plain bricks get the brick sprite; every question kind gets question.
		GameObject go = Sprite(name, level, x, y, type == TypeBrickCoin.brick ? "brick" : "question");
		// Every brick is a solid 1 by 1 box on Wall, so movers with Wall in their mask stop
		// against it.
		go.tag = Decode("CxwBAFo=");
		go.layer = Wall;
		Box<BoxCollider2D>(go, 1, 1, false);
		Brick_Item_Controller brick = go.AddComponent<Brick_Item_Controller>();
		brick.typeBrickCoin = type;
		brick.numCoinInBrick = coins;
		brick.brick_hoicham_zero = "brick_used";
		brick.typeLevel_ColorBrick = color;
		return brick;
	}

	// An enemy, with its head trigger as its first child; its colliders wait off until it starts.
	static void EnemyAt(GameObject level, TypeEnemy type, float x, float y)
	{
		// The sprite name is the enum name in lower case, so Enemy3 shows enemy3. Only Enemy2 gets
		// the other tag.
		GameObject go = Sprite(type.ToString(), level, x, y, type.ToString().ToLower());
		go.tag = Decode(type == TypeEnemy.Enemy2 ? "DAANDkgB" : "DAANDkg=");
		go.layer = Enemy;
		// Head is created before anything else is added to the enemy, which is what makes it the
		// first child.
		GameObject head = Obj("Head", go, 0, 0.2f);
		head.tag = Decode("IQsJB25WJwsFGg==");
		head.layer = Enemy;
		Box<EdgeCollider2D>(head, 0.5f, 0.1f, false).enabled = false;
		Mover(go, 0.5f, 0.5f, Ground, Wall).GetComponent<BoxCollider2D>().enabled = false;
		Box<EdgeCollider2D>(go, 0.5f, 0.5f, false).enabled = false;
		go.AddComponent<tk2dSpriteAnimator>();
		EnemyController enemy = go.AddComponent<EnemyController>();
		enemy.typeEnemy = type;
		enemy.groundMask = Mask(Ground, Wall);
		enemy.groundMaskBrick = Mask(Wall);
		// Only Enemy1 and Enemy2 get enemyCanDoiHuong, and every enemy gets the same ranges below.
		enemy.enemyCanDoiHuong = type == TypeEnemy.Enemy1 || type == TypeEnemy.Enemy2;
		enemy.posEnemy3FlyMax = 4;
		enemy.posEnemy4Min = 1;
		enemy.posEnemy4Max = 3;
		enemy.posEnemyShootMin = 1;
		enemy.posEnemyShootMax = 3;
	}
}
