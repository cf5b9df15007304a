/*
 * Drives a side-scrolling enemy of one of four kinds. Each enemy waits until the camera's right
 * edge comes within reach, then moves through a CharacterController2D with gravity and damping,
 * turning around at ledges and walls it finds with short linecasts. Trigger contacts link it to a
 * brick it stands on, let a sliding Enemy2 kill other enemies, and deactivate it on one tag. Death
 * comes through EnemyDie, which dispatches by type, or through EnemyDie_TriggerHead, which hands
 * the body to the Rigidbody2D; both show a score through MainScene and play a death clip. Enemy4
 * is not moved by EnemyStartRun: it uses coroutines started and stopped by name.
 */
using UnityEngine;
using System.Collections;
using Prime31;

/// <summary>
/// Selects the movement branch in EnemyStartRun, the death path and the score value.
/// </summary>
public enum TypeEnemy {Enemy1,Enemy2,Enemy3,Enemy4}

public class EnemyController : MonoBehaviour
{

	/// <summary>
	/// Moves the body until EnemyDie_TriggerHead destroys it; enemyDie is set first, so Update no
	/// longer reaches it after that.
	/// </summary>
	CharacterController2D _controller;
	tk2dSpriteAnimator _animator;

	RaycastHit2D _lastControllerColliderHit;
	/// <summary>
	/// Carried between frames and read back from the controller after each move, so a collision
	/// that blocks a component zeroes it for the next frame.
	/// </summary>
	Vector3 _velocity;


	/// <summary>
	/// The x threshold is the right camera marker plus the camera x plus a margin; for example 5 +
	/// 10 + 1.88 = 16.88 starts an enemy at x 16.5.
	/// </summary>
	float postCamera_StartRun;

	public TypeEnemy typeEnemy;

	float postCamera_EnemyOutX;
	float postCamera_EnemyOutY;

	public float gravity = -25f;
	public float runSpeed = 6.8f;
	public float groundDamping = 20f;
	public float inAirDamping = 5f;

	[HideInInspector]
	public float normalizedHorizontalSpeed;

	/// <summary>
	/// A one-way latch; Enemy4_StartShoot also requires it before firing.
	/// </summary>
	bool startRun;
	/// <summary>
	/// While true, Update neither starts nor moves this enemy; Enemy2 sets it back and forth during
	/// its shell phase.
	/// </summary>
	public bool enemyDie;
	public bool enemyDieTriggerHead;

	public float numScoreEnemyDie;
	public bool enemyCanDoiHuong;

	//Rua
	bool enemyRuaRunning;
	/// <summary>
	/// Enemy2Die acts only while this is true and clears it; the EnemyRuaReady coroutine sets it
	/// back 0.1 s later.
	/// </summary>
	public bool enemyRuaReady = true;
	bool enemyRuaIsVer2;

	/// <summary>
	/// Exclusive top of the jump draw; with gravity -25 and a draw of 4, the take-off speed is
	/// sqrt(100) = 10, about 2 units high ignoring collisions.
	/// </summary>
	public int posEnemy3FlyMax;
	public float posEnemy4Max;
	public float posEnemy4Min;
	public float posEnemyShootMin;
	public float posEnemyShootMax;

	/// <summary>
	/// Set by the two vertical coroutines to record the direction of travel.
	/// </summary>
	bool enemy4Up = true;

	public LayerMask groundMask;


	BoxCollider2D boxCollider2dIns;
	EdgeCollider2D edgeColliderIns;
	EdgeCollider2D edgeColliderChildIns;
	Rigidbody2D rigidbodyIns;
	public Transform transformCache;

	/// <summary>
	/// Ledge probe offset as a fraction of box width; with width 1 and leftward travel, the probe
	/// sits at x - 0.38, ahead of the centre.
	/// </summary>
	float revert = 0.38f;

	public LayerMask groundMaskBrick;
	/// <summary>
	/// Wall probe offset, beyond the box half-width of 0.5, so the probe hits a wall before the box
	/// does.
	/// </summary>
	float revertBrick = 0.56f;

	void Awake ()
	{
		boxCollider2dIns = GetComponent<BoxCollider2D>();
		edgeColliderIns = transform.GetComponent<EdgeCollider2D>();
		// Child 0 must carry an EdgeCollider2D, or this throws.
		edgeColliderChildIns = transform.GetChild(0).GetComponent<EdgeCollider2D>();
		rigidbodyIns = GetComponent<Rigidbody2D>();
		transformCache = gameObject.transform;

		// Update overwrites this with a 1.88 margin before it is ever compared.
		postCamera_StartRun = MainScene.Instance.postRightCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.58f;

		_animator = GetComponent<tk2dSpriteAnimator>();
		_controller = GetComponent<CharacterController2D>();
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;

		// Starts leftward; the target speed is -0.12 * 6.8 = -0.816 units/s.
		normalizedHorizontalSpeed = -0.12f;

		if(typeEnemy == TypeEnemy.Enemy4) {
			// Started by name, so the StopCoroutine calls must use the same strings.
			StartCoroutine(EncryptManager.getInstance().decode("DAANDkgHFiMHFVRmOQ=="));
			StartCoroutine(EncryptManager.getInstance().decode("DAANDkgHFj0cAkNHGgYHDEU="));
		}


	}

	#region Event Listeners

	void onControllerCollider( RaycastHit2D hit )
	{
		// bail out on plain old ground hits cause they arent very interesting
		if( hit.normal.y == 1f )
			return;
	}

	void onTriggerEnterEvent(Collider2D col)
	{
	}

	void onTriggerExitEvent(Collider2D col)
	{
	}
	#endregion

	/// <summary>
	/// The first tag that matches returns, so the order of the checks decides the outcome.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.CompareTag(EncryptManager.getInstance().decode("CxwBAFo="))) {
			// The Brick_Item_Controller records this enemy; OnTriggerExit2D clears the record.
			col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick = gameObject;
			return;   
		}

		if(col.CompareTag(EncryptManager.getInstance().decode("DAANDkg=")) || col.CompareTag(EncryptManager.getInstance().decode("DAANDkgB")) || col.CompareTag(EncryptManager.getInstance().decode("DAANDkgBDQcN"))) {
			if(typeEnemy == TypeEnemy.Enemy2) {
				if(enemyRuaRunning) {
					TCore.SoundManager.EnemyDie();
					// The other collider must carry an EnemyController; only a sliding Enemy2
					// kills on contact.
					col.GetComponent<EnemyController>().EnemyDie_TriggerHead();
				}
			}
			return;
		}


		if(col.CompareTag(EncryptManager.getInstance().decode("DQsbF0NcMCEdFw=="))) {
			// Deactivated without a score or an animation.
			enemyDie = true;
			gameObject.SetActive(false);
			return;
		}
	}

	void OnTriggerExit2D(Collider2D col)
	{
		if(col.CompareTag(EncryptManager.getInstance().decode("CxwBAFo="))) {
			// Cleared only if this enemy is still the one recorded, so a later enemy on the brick
			// stays linked.
			if(col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick == gameObject) {
				col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick = null;  
			}
			return;   
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if(enemyDie == false) {
			if(startRun == false) {
				// Recomputed every frame because the camera scrolls.
				postCamera_StartRun = MainScene.Instance.postRightCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 1.88f;
				if(postCamera_StartRun >= transformCache.localPosition.x) {
					EnemyStartRun();
					startRun = true;
					// The colliders stay off until the start, so idle enemies off screen collide
					// with nothing.
					boxCollider2dIns.enabled = true;
					edgeColliderChildIns.enabled = true;
					edgeColliderIns.enabled = true;
				}
			} else {
				EnemyStartRun();

				if(enemyCanDoiHuong) {
					// A 0.28-unit downward line at the front edge; finding no ground means a
					// ledge, so the enemy reverses.
					RaycastHit2D hit = Physics2D.Linecast(new Vector3(transformCache.position.x - boxCollider2dIns.size.x * revert, transformCache.position.y), new Vector3(transformCache.position.x - boxCollider2dIns.size.x * revert, transformCache.position.y - 0.28f), groundMask);
					if(hit.collider == null) {
						normalizedHorizontalSpeed *= -1;
						// Mirroring the sprite and flipping both probe offsets keeps the probes in
						// front after the turn.
						transformCache.localScale = new Vector3(-transformCache.localScale.x, transformCache.localScale.y, transformCache.localScale.z);
						revertBrick *= -1;
						revert *= -1;
					}
				}

				// A vertical line from 0.28 below to 0.1 above the front edge; any hit on the
				// brick mask counts as a wall.
				RaycastHit2D hitBrick = Physics2D.Linecast(new Vector3(transformCache.position.x - boxCollider2dIns.size.x * revertBrick, transformCache.position.y - 0.28f), new Vector3(transformCache.position.x - boxCollider2dIns.size.x * revertBrick, transformCache.position.y  + 0.1f), groundMaskBrick);

				if(hitBrick.collider != null) {
					normalizedHorizontalSpeed *= -1;
					transformCache.localScale = new Vector3(-transformCache.localScale.x, transformCache.localScale.y, transformCache.localScale.z);
					revertBrick *= -1;
					revert *= -1;
				}
			}
		}
	}

	/// <summary>
	/// Enemy4 has no branch here, so this method never moves it.
	/// </summary>
	void EnemyStartRun()
	{
		if(typeEnemy == TypeEnemy.Enemy3) {
			if(_controller.isGrounded == true) {
				int rand = Random.Range(2, posEnemy3FlyMax);
				// Re-rolled on every grounded frame, so Enemy3 hops at a random height each
				// landing.
				_velocity.y = Mathf.Sqrt(1f * rand * -gravity);
			}

			var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
			// With dt 0.016 and damping 20, about a third of the gap to the target speed closes
			// each frame on the ground.
			_velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);

			_velocity.y += gravity * Time.deltaTime;

			_controller.move(_velocity * Time.deltaTime);

			// grab our current _velocity to use as a base for all calculations
			_velocity = _controller.velocity;

			return;
		}

		if(typeEnemy == TypeEnemy.Enemy1 || typeEnemy == TypeEnemy.Enemy2) {
			if(_controller.isGrounded == true) {
				// Resetting on the ground stops gravity from building up downward speed while the
				// enemy walks.
				_velocity.y = 0;
			}

			var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
			_velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);

			_velocity.y += gravity * Time.deltaTime;

			_controller.move(_velocity * Time.deltaTime);

			// grab our current _velocity to use as a base for all calculations
			_velocity = _controller.velocity;

			return;
		}
	}

	IEnumerator EnemyStartDestroy()
	{
		// Gives the death animation time to play before the object is deactivated.
		yield return new WaitForSeconds(1.1f);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Awards 100, 200, 300 or 300 points for Enemy1 to Enemy4.
	/// </summary>
	public void EnemyDie_TriggerHead()
	{
		enemyDie = true;
		enemyDieTriggerHead = true;
		TCore.SoundManager.EnemyFly_Die();

		if(typeEnemy == TypeEnemy.Enemy1) {
			MainScene.Instance.InstanceTextScore(100, transformCache.position);
		}

		if(typeEnemy == TypeEnemy.Enemy2) {
			MainScene.Instance.InstanceTextScore(200, transformCache.position);
		}

		if(typeEnemy == TypeEnemy.Enemy3) {
			MainScene.Instance.InstanceTextScore(300, transformCache.position);
			_animator.Play(EncryptManager.getInstance().decode("DAANDkgAFioBBg=="));
		}

		if(typeEnemy == TypeEnemy.Enemy4) {
			MainScene.Instance.InstanceTextScore(300, transformCache.position);
			_animator.Play(EncryptManager.getInstance().decode("DAANDkgHFioBBg=="));
			// The up/down loop would fight the falling body, and a dead flyer must not shoot.
			StopCoroutine(EncryptManager.getInstance().decode("DAANDkgHFiMHFVRmOQ=="));
			StopCoroutine(EncryptManager.getInstance().decode("DAANDkgHFiMHFVR3JhkG"));
			StopCoroutine(EncryptManager.getInstance().decode("DAANDkgHFj0cAkNHGgYHDEU="));
			StopCoroutine(EncryptManager.getInstance().decode("DAANDkgHFj0ADF5H"));
		}

		// int.MinValue leaves only bit 31 set, so the controller stops colliding with other
		// platform layers.
		_controller.platformMask = int.MinValue;
		transformCache.GetChild(0).gameObject.SetActive(false);

		boxCollider2dIns.enabled = false;		
		edgeColliderIns.enabled = false;

		GetComponent<tk2dSprite>().SortingOrder = 5;
		Destroy(_controller);
		// Physics takes over: the force acts at the next step on top of the set upward velocity,
		// and the torque makes the body tumble.
		rigidbodyIns.isKinematic = false;
		rigidbodyIns.gravityScale = 1;
		rigidbodyIns.AddForce(new Vector2(15, 26));
		rigidbodyIns.velocity = new Vector2(0, 1);				
		rigidbodyIns.AddTorque(-126);

		StartCoroutine(EncryptManager.getInstance().decode("DAANDkhgPQ8aF3VWOhoaDEg="));
	}

	/// <summary>
	/// enemy2Left only matters for Enemy2.
	/// </summary>
	public void EnemyDie(bool enemy2Left)
	{
		if(typeEnemy == TypeEnemy.Enemy1) {
			Enemy1Die();
			return;
		}

		if(typeEnemy == TypeEnemy.Enemy2) {
			Enemy2Die(enemy2Left);
			return;
		}

		if(typeEnemy == TypeEnemy.Enemy3) {
			Enemy3Die();
			return;
		}

		if(typeEnemy == TypeEnemy.Enemy4) {
			Enemy4Die();
			return;
		}

	}


	public void Enemy1Die()
	{
		TCore.SoundManager.EnemyDie();

		boxCollider2dIns.enabled = false;		
		edgeColliderIns.enabled = false;
		transformCache.GetChild(0).gameObject.SetActive(false);

		enemyDie = true;

		MainScene.Instance.InstanceTextScore(100, transformCache.position);
		_animator.Play(EncryptManager.getInstance().decode("LAANDkgCFgMJEwBsLQcN"));

		StartCoroutine(EncryptManager.getInstance().decode("DAANDkhgPQ8aF3VWOhoaDEg="));
	}

	public void Enemy3Die()
	{
		TCore.SoundManager.EnemyFly_Die();

		boxCollider2dIns.enabled = false;		
		edgeColliderIns.enabled = false;
		transformCache.GetChild(0).gameObject.SetActive(false);
		enemyDie = true;

		MainScene.Instance.InstanceTextScore(300, transformCache.position);
		_animator.Play(EncryptManager.getInstance().decode("DAANDkgAFioBBg=="));

		StartCoroutine(EncryptManager.getInstance().decode("DAANDkhgPQ8aF3VWOhoaDEg="));
	}

	/// <summary>
	/// Works in two stages. The first hit turns a walking Enemy2 into a still shell, with a new tag
	/// and enemyDie set. A later hit while enemyDie is true makes it slide at runSpeed 32. Update
	/// moves it only after enemyDie is false again.
	/// </summary>
	public void Enemy2Die(bool enemy2Left)
	{
		TCore.SoundManager.EnemyDie();
		_animator.Play(EncryptManager.getInstance().decode("LAANDkgBFgMJEwBsLQcN"));

		// A repeat call made before enemyRuaReady is true again does nothing.
		if(enemyRuaReady == true) {
			enemyRuaReady = false;
			if(enemyDie == false) {
				gameObject.tag = EncryptManager.getInstance().decode("DAANDkgBDQcN");
				enemyDie = true;
				enemyRuaRunning = false;
				enemyRuaIsVer2 = true;
			} else if(enemyDie == true) {
				StopCoroutine(EncryptManager.getInstance().decode("CgYJDVZWHQ8PJl9WJBda"));
				// Stopping first leaves only one run of the coroutine pending.
				StartCoroutine(EncryptManager.getInstance().decode("CgYJDVZWHQ8PJl9WJBda"));
				enemyRuaRunning = true;
				runSpeed = 32;
				// Faces the slide away from the hit; with enemy2Left and speed +0.12, it flips to
				// -0.12, a target of -3.84 units/s.
				if(enemy2Left == true) {
					if(normalizedHorizontalSpeed > 0) {
						normalizedHorizontalSpeed *= -1;
						transformCache.localScale = new Vector3(-transformCache.localScale.x, transformCache.localScale.y, transformCache.localScale.z);
						revertBrick *= -1;
						revert *= -1;
					}
				} else {
					if(normalizedHorizontalSpeed < 0) {
						normalizedHorizontalSpeed *= -1;
						transformCache.localScale = new Vector3(-transformCache.localScale.x, transformCache.localScale.y, transformCache.localScale.z);
						revertBrick *= -1;
						revert *= -1;
					}
				}
			}
			StartCoroutine(EncryptManager.getInstance().decode("DAANDkhhPA86BlBXMA=="));
		}
	}


	IEnumerator EnemyRuaReady()
	{
		yield return new WaitForSeconds(0.1f);
		enemyRuaReady = true;
	}

	IEnumerator ChangeTagEnemy2()
	{
		// Restores the tag and lets Update move the shell 0.18 s after the change.
		yield return new WaitForSeconds(0.18f);
		enemyDie = false;
		gameObject.tag = EncryptManager.getInstance().decode("DAANDkgB");
	}


	IEnumerator Enemy4_MoveUp()
	{
		float posAdd = 0.012f;
		enemy4Up = true;

		while(true) {
			// A wait shorter than a frame still lasts one frame, so the real rate is 0.012 units
			// per frame.
			yield return new WaitForSeconds(0.008f);
			transformCache.localPosition = new Vector3(transformCache.localPosition.x, transformCache.localPosition.y + posAdd, 0);
			// Reaching the bound starts the next coroutine by name and ends this one, so only one
			// direction runs at a time.
			if(transformCache.localPosition.y >= posEnemy4Max) {
				StartCoroutine(EncryptManager.getInstance().decode("DAANDkgHFiMHFVR3JhkG"));
				break;
			}
		}
	}

	IEnumerator Enemy4_MoveDown()
	{
		enemy4Up = false;
		float posAdd = 0.012f;

		while(true) {
			yield return new WaitForSeconds(0.008f);
			transformCache.localPosition = new Vector3(transformCache.localPosition.x, transformCache.localPosition.y - posAdd, 0);
			if(transformCache.localPosition.y <= posEnemy4Min) {
				StartCoroutine(EncryptManager.getInstance().decode("DAANDkgHFiMHFVRmOQ=="));
				break;
			}
		}
	}

	public void Enemy4Die()
	{
		boxCollider2dIns.enabled = false;		
		edgeColliderIns.enabled = false;
		// Both halves of the up/down loop are stopped, since either may be running, and so are the
		// shoot loop and a shot on its way.
		StopCoroutine(EncryptManager.getInstance().decode("DAANDkgHFiMHFVRmOQ=="));
		StopCoroutine(EncryptManager.getInstance().decode("DAANDkgHFiMHFVR3JhkG"));
		StopCoroutine(EncryptManager.getInstance().decode("DAANDkgHFj0cAkNHGgYHDEU="));
		StopCoroutine(EncryptManager.getInstance().decode("DAANDkgHFj0ADF5H"));
		transformCache.GetChild(0).gameObject.SetActive(false);

		enemyDie = true;

		TCore.SoundManager.EnemyFly_Die();
		MainScene.Instance.InstanceTextScore(300, transformCache.position);
		_animator.Play(EncryptManager.getInstance().decode("DAANDkgHFioBBg=="));

		StartCoroutine(EncryptManager.getInstance().decode("DAANDkhgPQ8aF3VWOhoaDEg="));
	}

	//Enemy 4
	IEnumerator Enemy4_StartShoot()
	{		
		// Every 2.2 s, fires only while started and with y inside the shoot band, bounds included.
		while(true) {
			yield return new WaitForSeconds(2.2f);
			if(transformCache.localPosition.y >= posEnemyShootMin) {
				if(transformCache.localPosition.y <= posEnemyShootMax && startRun == true) {
					StartCoroutine(EncryptManager.getInstance().decode("DAANDkgHFj0ADF5H"));
					_animator.Play(EncryptManager.getInstance().decode("DAANDkgHFj0ADF5H"));
					StartCoroutine(EncryptManager.getInstance().decode("DAANDkgHFi8GClxSPQcHDXdfMA=="));
				}
			}
		}
	}

	IEnumerator Enemy4_Shoot()
	{
		// Delays the bullet so it appears partway through the shoot clip.
		yield return new WaitForSeconds(0.26f);
		//EnemyFly Shoot
		TCore.SoundManager.EnemyShoot();

		// Spawns at the origin from the pool, then moves to 0.6 left of and 0.18 below the enemy.
		Transform bulletEnemyIns = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("GQEHD0I=")].Spawn(EncryptManager.getInstance().decode("CxsED1RHFisGBlxKfQ=="), Vector3.zero, Quaternion.identity);
		bulletEnemyIns.GetComponent<BulletEnemy_Controller>().DestroyBulletEnemyWhenOut();
		if(enemy4Up == true) {			
			bulletEnemyIns.localPosition = new Vector3(transformCache.localPosition.x - 0.6f, transformCache.localPosition.y - 0.18f, 0);
		} else {
			bulletEnemyIns.localPosition = new Vector3(transformCache.localPosition.x - 0.6f, transformCache.localPosition.y - 0.18f, 0);
		}
	}

	IEnumerator Enemy4_AnimationFly()
	{
		// Switches clips after 0.526 s, once the shoot clip is done.
		yield return new WaitForSeconds(0.526f);
		_animator.Play(EncryptManager.getInstance().decode("DAANDkgHFigEGg=="));
	}
}
