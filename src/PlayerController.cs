/*
 * Drives a 2D side-scrolling player character. Update reads arrow keys and the on-screen button
 * flags kept in MainScene, picks an animation, applies gravity and damping to a carried velocity,
 * and passes the displacement to the CharacterController2D; it also drags the camera forward and
 * clamps the player to its left edge. FixedUpdate casts short lines below the feet to stomp or be
 * hurt by enemies, and above the head to bump bricks. OnTriggerEnter2D handles pickups, enemy
 * contact and the level end, writing power-up state into static GameContex flags that Update, the
 * casts and the button handlers all read. Enemy-contact death and pipe entry destroy the
 * controller and hand the body to Rigidbody2D physics, and timed windows are closed by coroutines
 * that reset a flag after a delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Expects a CharacterController2D, tk2dSpriteAnimator, tk2dSprite, Rigidbody2D and BoxCollider2D
/// on the same GameObject, plus a MainScene singleton that already exists when Start runs.
/// </summary>
public class PlayerController : MonoBehaviour
{

    /// <summary>
    /// Overwritten in Awake by GetComponent, so any inspector value is replaced. It is destroyed on
    /// enemy-contact death and on pipe entry, and Update and FixedUpdate stop using it once
    /// playerDie or isTriggerMatCong is set.
    /// </summary>
    public Prime31.CharacterController2D _controller;
    /// <summary>
    /// Also fetched in Awake. Every clip name passed to Play comes from EncryptManager's decode
    /// rather than from a literal.
    /// </summary>
    public tk2dSpriteAnimator _animator;
    /// <summary>
    /// Direction and fraction of the run speed: 0.66 right, -0.66 left, 0 idle. Update multiplies
    /// it by runSpeed, so with the default values the target horizontal speed is 0.66 × 6 = 3.96
    /// units per second.
    /// </summary>
    [HideInInspector]
    float normalizedHorizontalSpeed;
    private RaycastHit2D _lastControllerColliderHit;
    /// <summary>
    /// Carried from frame to frame. Update replaces it with the controller's resolved velocity
    /// after each move, and FixedUpdate and the jump buttons also write its y component between
    /// frames.
    /// </summary>
    public Vector3 _velocity;
    /// <summary>
    /// Must stay negative. Each jump formula takes the square root of a product with -gravity, and
    /// a positive value would make that product negative, so Mathf.Sqrt would return NaN.
    /// </summary>
    public float gravity = -5f;
    public float runSpeed = 6f;
    public float groundDamping = 2f; // how fast do we change direction? higher means faster
    /// <summary>
    /// Both damping values are Lerp rates multiplied by Time.deltaTime. At 60 fps, ground damping 2
    /// closes about 3.3% of the gap to the target speed each frame, while air damping 5 closes
    /// about 8.3%.
    /// </summary>
    public float inAirDamping = 5f;
    /// <summary>
    /// The normal jump speed is sqrt(1.45 × jumpHeight × -gravity). The defaults give sqrt(1.45 × 2
    /// × 5) ≈ 3.81. Pickups and shrinking set jumpHeight to 1.2, which gives sqrt(8.7) ≈ 2.95, and
    /// nothing shown restores 2.
    /// </summary>
    public float jumpHeight = 2f;

    /// <summary>
    /// The smallest x the player may occupy. It is the postLeftCamera local x plus the camera x
    /// plus a margin: 0.198 when set in Start and 0.1 when the camera advances.
    /// </summary>
    float postLeftCamera_Cache;

    float postPlayer_DieY;
    /// <summary>
    /// Short invulnerability after shrinking. While it is true, hazard triggers and side hits from
    /// enemies do nothing. Finish_BaoVe clears it one second after it starts.
    /// </summary>
    public bool baovePlayer;

    /// <summary>
    /// While the character controller moves the player, this body is not driven by physics. Death
    /// and pipe entry switch it to dynamic (isKinematic false, gravityScale 1) so that it falls on
    /// its own.
    /// </summary>
    Rigidbody2D rigidbody2Dins;
    BoxCollider2D collider2D;
    Transform transformGamObjCache;

    /// <summary>
    /// Set by lethal hits. Once it is true, Update skips movement and runs its death branch on
    /// every frame.
    /// </summary>
    public bool playerDie;

    public GameObject bullet_Obj;

	/// <summary>
	/// Awake runs before Start, so the controller's collision and trigger events are hooked before
	/// the first move.
	/// </summary>
	void Awake()
	{
		_animator = GetComponent<tk2dSpriteAnimator>();
		
		
		// listen to some events for illustration purposes
		_controller = GetComponent<Prime31.CharacterController2D>();
		// The controller raises these events from inside its move call, separately from Unity's
		// OnTriggerEnter2D below.
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
	}


	// Use this for initialization
	void Start ()
	{
        // The first left limit uses a 0.198 margin. The camera-follow step in Update recomputes it
        // with 0.1.
        postLeftCamera_Cache = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.198f;

        // Each on-screen button raises onDown and onUp. The jump button also raises onPressed,
        // which Btn_PlayerJumpPress counts to detect a held press.
        MainScene.Instance.btn_PlayerLeft.onDown.AddListener(Btn_PlayerLeftDown);
        MainScene.Instance.btn_PlayerRight.onDown.AddListener(Btn_PlayerRightDown);
        MainScene.Instance.btn_PlayerJump.onDown.AddListener(Btn_PlayerJumpDown);
        MainScene.Instance.btn_PlayerDown.onDown.AddListener(Btn_PlayerDownDown);
        MainScene.Instance.btn_PlayerShoot.onDown.AddListener(Btn_PlayerShootDown);

        MainScene.Instance.btn_PlayerLeft.onUp.AddListener(Btn_PlayerLeftUp);
        MainScene.Instance.btn_PlayerRight.onUp.AddListener(Btn_PlayerRightUp);
        MainScene.Instance.btn_PlayerJump.onUp.AddListener(Btn_PlayerJumpUp);
        MainScene.Instance.btn_PlayerJump.onPressed.AddListener(Btn_PlayerJumpPress);
        MainScene.Instance.btn_PlayerDown.onUp.AddListener(Btn_PlayerDownUp);
        MainScene.Instance.btn_PlayerShoot.onUp.AddListener(Btn_PlayerShootUp);

        // Cached once here because death and pipe code change these components and Update reads
        // the transform every frame.
        rigidbody2Dins = GetComponent<Rigidbody2D>();
        collider2D = GetComponent<BoxCollider2D>();
        transformGamObjCache = transform;
    }

    /// <summary>
    /// Called for every collision the controller reports during move. A normal with y exactly 1
    /// matches only perfectly flat floor.
    /// </summary>
    void onControllerCollider( RaycastHit2D hit )
	{
		// bail out on plain old ground hits cause they arent very interesting
		if( hit.normal.y == 1f )
        {
            return;
        }
	}


	void onTriggerEnterEvent( Collider2D col )
	{
        
	}


	void onTriggerExitEvent( Collider2D col )
	{
        
	}

    /// <summary>
    /// Branches on the collider's tag, with each tag string produced by EncryptManager's decode.
    /// Only the first matching branch runs.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        // Growth pickup: sets isSupperMario, lifts the player 0.06 units, awards 1000 points at
        // the item's position and plays the grown clip.
        if(col.tag == EncryptManager.getInstance().decode("Bw8FPGFbJgAPF14="))
        {
            TCore.SoundManager.ToSupper();
            GameContex.isSupperMario = true;
            transformGamObjCache.localPosition = new Vector3(transformGamObjCache.localPosition.x, transformGamObjCache.localPosition.y + 0.06f, 0f);
            MainScene.Instance.InstanceTextScore(1000, col.transform.position);
            _animator.Play(EncryptManager.getInstance().decode("OQIJGlRBFh0dE0FWOzECFlxD"));
            jumpHeight = 1.2f;
            // The item is only deactivated, not destroyed. The effect is parented to the player at
            // local zero so it follows the player.
            col.gameObject.SetActive(false);
            GameObject instanceEffect = (GameObject)Instantiate(MainScene.Instance.effectAnItem, Vector3.zero, Quaternion.identity);
            Transform traParentAff = instanceEffect.transform;
            traParentAff.parent = transformGamObjCache;
            traParentAff.localPosition = Vector3.zero;
        }else if(col.tag == EncryptManager.getInstance().decode("AQEJ"))
        {
            // The second pickup kind depends on current state. An already grown player gains
            // shooting and the shoot button appears. A small player grows instead, lifted 0.05
            // rather than 0.06.
            if(GameContex.isSupperMario)
            {
                TCore.SoundManager.Trigger_Item();
                GameContex.isShooting = true;
                MainScene.Instance.btn_PlayerShoot.gameObject.SetActive(true);
                MainScene.Instance.InstanceTextScore(1000, col.transform.position);
                _animator.Play(EncryptManager.getInstance().decode("KxsED1RHFgQdDkE="));
            }
            else {
                TCore.SoundManager.ToSupper();
                GameContex.isSupperMario = true;
                transformGamObjCache.localPosition = new Vector3(transformGamObjCache.localPosition.x, transformGamObjCache.localPosition.y + 0.05f, 0f);
                MainScene.Instance.InstanceTextScore(1000, col.transform.position);
                _animator.Play(EncryptManager.getInstance().decode("OQIJGlRBFh0dE0FWOzECFlxD"));
                jumpHeight = 1.2f;
            }

            // Runs for both outcomes above, so the item disappears and the effect spawns either
            // way.
            col.gameObject.SetActive(false);
            GameObject instanceEffect = (GameObject)Instantiate(MainScene.Instance.effectAnItem, Vector3.zero, Quaternion.identity);
            Transform traParentAff = instanceEffect.transform;
            traParentAff.parent = transformGamObjCache;
            traParentAff.localPosition = Vector3.zero;
        }else if(col.tag == EncryptManager.getInstance().decode("Gg8H"))
        {
            TCore.SoundManager.Trigger_Item();
            GameContex.isShield = true;
            MainScene.Instance.InstanceTextScore(1000, col.transform.position);
            _animator.Play(EncryptManager.getInstance().decode("OhoJEW5ZPAMY"));
            col.gameObject.SetActive(false);
            transformGamObjCache.localPosition = new Vector3(transformGamObjCache.localPosition.x, transformGamObjCache.localPosition.y + 0.05f, 0f);
            StartCoroutine(EncryptManager.getInstance().decode("GwsFDEdWGgYBBl1XGhoJEQ=="));
            GameObject instanceEffect = (GameObject)Instantiate(MainScene.Instance.effectAnItem, Vector3.zero, Quaternion.identity);
            Transform traParentAff = instanceEffect.transform;
            traParentAff.parent = transformGamObjCache;
            traParentAff.localPosition = Vector3.zero;
        }else if(col.tag == EncryptManager.getInstance().decode("CgEcIF4="))
        {
            TCore.SoundManager.KeoCo();
            // cu vao trigger thi keo co xong, bat dau keo man
            GameObject instanceCo;
            if(GameContex.curLevel < 12)
            {
                instanceCo = GameObject.Find(EncryptManager.getInstance().decode("BQ8rDH1WPwsE") + GameContex.curLevel);
            }else
            {
                // Levels from 12 up map into the range 4 to 11: level 12 gives (8 % 8) + 4 = 4,
                // level 19 gives 11, and level 20 wraps back to 4. Find must return an object,
                // because its result is used without a check.
                instanceCo = GameObject.Find(EncryptManager.getInstance().decode("BQ8rDH1WPwsE") + ((GameContex.curLevel - 4) % 8 + 4));
            }
            instanceCo.GetComponent<CotCoControler>().LaCo_MoveDown();
            StartCoroutine(EncryptManager.getInstance().decode("GQIJGlRBHgcG"));
            // Only records the next level here. Loading it is left to other code.
            GameContex.nextLevel = GameContex.curLevel + 1;
        }else if(col.tag == EncryptManager.getInstance().decode("AQEJIl9nIQcc") || col.tag == EncryptManager.getInstance().decode("CxsED1RHDAANDkg="))
        {
            if(col.tag == EncryptManager.getInstance().decode("CxsED1RHDAANDkg="))
            {
                PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("GQEHD0I=")].Despawn(col.gameObject.transform);
            }
            // Invulnerable after shrinking: nothing more happens. With a shield, only enemies with
            // the first tag are killed (through EnemyHoa_Die). Otherwise the player loses shooting
            // and then either shrinks or dies.
            if(!baovePlayer)
            {
                if(GameContex.isShield)
                {
                    if(col.tag == EncryptManager.getInstance().decode("AQEJIl9nIQcc"))
                    {
                        col.gameObject.GetComponent<EnemyHoaController>().EnemyHoa_Die();
                    }
                }else
                {
                    GameContex.isShooting = false;
                    MainScene.Instance.btn_PlayerShoot.gameObject.SetActive(false);
                    // A grown player shrinks instead of dying: the clip changes, the player is
                    // lifted 0.05, and the one-second invulnerability starts with shieldObj shown.
                    if (GameContex.isSupperMario)
                    {
                        _animator.Play(EncryptManager.getInstance().decode("OQIJGlRBFgMBDVhsIAoEBg=="));
                        GameContex.isSupperMario = false;
                        transformGamObjCache.localPosition = new Vector3(transformGamObjCache.localPosition.x, transformGamObjCache.localPosition.y + 0.05f, 0f);
                        TCore.SoundManager.ToSmall();
                        jumpHeight = 1.2f;

                        baovePlayer = true;
                        shieldObj.SetActive(true);
                        StartCoroutine(EncryptManager.getInstance().decode("DwcGCkJbFiwJDGdW"));
                    }
                    else
                    {
                        // Death hand-off: the collider is disabled so nothing else triggers, the
                        // controller is destroyed, and the dynamic body gets a force, an initial
                        // velocity of (1, 3) and a spin, so the player tumbles off-screen. Sort
                        // order 5 decides what it is drawn over.
                        collider2D.enabled = false;
                        GetComponent<tk2dSprite>().SortingOrder = 5;
                        playerDie = true;
                        Destroy(_controller);
                        rigidbody2Dins.isKinematic = false;
                        rigidbody2Dins.gravityScale = 1f;
                        rigidbody2Dins.AddForce(new Vector2(5f, 6f));
                        rigidbody2Dins.velocity = new Vector2(1f, 3f);
                        rigidbody2Dins.AddTorque(-26f);
                    }
                }
            }
        }else if (col.CompareTag(EncryptManager.getInstance().decode("DQsbF0NcMCEdFw==")))
        {
            // This tag only sets playerDie. The controller and collider stay, and Update's death
            // branch does the rest.
            playerDie = true;
        }
    }

    /// <summary>
    /// Visible only during the invulnerability window that follows shrinking.
    /// </summary>
    public GameObject shieldObj;

    /// <summary>
    /// Waits one second, then ends the invulnerability window by hiding the marker and clearing
    /// baovePlayer.
    /// </summary>
    IEnumerator Finish_BaoVe()
    {
        yield return new WaitForSeconds(1f);
        shieldObj.SetActive(false);
        baovePlayer = false;
    }

    // the Update loop contains a very simple example of moving the character around and controlling the animation
    void Update()
    {
        // Normal control runs only while the player is alive and not entering a pipe. Death
        // switches to the branch at the bottom, and pipe entry skips both branches.
        if (!playerDie && !isTriggerMatCong)
        {
            if (_controller.isGrounded)
            {
                // Resets vertical speed on ground so that gravity does not keep building while the
                // player stands.
                _velocity.y = 0;
            }

            // Right takes priority over left when both are held, because left is checked only in
            // the else branch.
            if (Input.GetKey(KeyCode.RightArrow) || MainScene.Instance.isPlayerRight)
            {
                normalizedHorizontalSpeed = 0.66f;
                // Facing is the sign of localScale.x, flipped only when it points the wrong way.
                // Shooting and stomping read that sign to pick a direction.
                if (transformGamObjCache.localScale.x < 0f)
                {
                    transformGamObjCache.localScale = new Vector3(-transformGamObjCache.localScale.x, transformGamObjCache.localScale.y, transformGamObjCache.localScale.z);
                }

                // Clip priority is: the PlayerPrefs setting equal to the decoded value, then
                // shield, then shooting, then grown, then small. Clips change only on ground, so a
                // jump clip keeps playing in the air.
                if (_controller.isGrounded && PlayerPrefs.GetString(EncryptManager.getInstance().decode("Pw8EFlRsDw8DBmFfKBcNEQ=="))
                    .Equals(EncryptManager.getInstance().decode("eQ==")))
                {
                    _animator.Play(EncryptManager.getInstance().decode("Lw8DBm5BPAA="));
                }
                else if (_controller.isGrounded && GameContex.isShield)
                {
                    _animator.Play(EncryptManager.getInstance().decode("OhoJEW5BPAA="));
                }
                else if (_controller.isGrounded && GameContex.isShooting)
                {
                    _animator.Play(EncryptManager.getInstance().decode("KxsED1RHFhwdDQ=="));
                }
                else if (_controller.isGrounded && GameContex.isSupperMario)
                {
                    _animator.Play(EncryptManager.getInstance().decode("OQIJGlRBFh0dE0FWOzEaFl8="));
                }
                else
                {
                    if (_controller.isGrounded)
                    {
                        _animator.Play(EncryptManager.getInstance().decode("OQIJGlRBFgMBDVhsOxsG"));
                    }
                }
            }
            else if (Input.GetKey(KeyCode.LeftArrow) || MainScene.Instance.isPlayerLeft)
            {
                // Mirror of the right-hand branch with a negative speed and the opposite flip
                // test.
                normalizedHorizontalSpeed = -0.66f;
                if (transformGamObjCache.localScale.x > 0f)
                {
                    transformGamObjCache.localScale = new Vector3(-transformGamObjCache.localScale.x, transformGamObjCache.localScale.y, transformGamObjCache.localScale.z);
                }

                if (_controller.isGrounded && PlayerPrefs.GetString(EncryptManager.getInstance().decode("Pw8EFlRsDw8DBmFfKBcNEQ=="))
                    .Equals(EncryptManager.getInstance().decode("eQ==")))
                {
                    _animator.Play(EncryptManager.getInstance().decode("Lw8DBm5BPAA="));
                }
                else if (_controller.isGrounded && GameContex.isShield)
                {
                    _animator.Play(EncryptManager.getInstance().decode("OhoJEW5BPAA="));
                }
                else if (_controller.isGrounded && GameContex.isShooting)
                {
                    _animator.Play(EncryptManager.getInstance().decode("KxsED1RHFhwdDQ=="));
                }
                else if (_controller.isGrounded && GameContex.isSupperMario)
                {
                    _animator.Play(EncryptManager.getInstance().decode("OQIJGlRBFh0dE0FWOzEaFl8="));
                }
                else
                {
                    if (_controller.isGrounded)
                    {
                        _animator.Play(EncryptManager.getInstance().decode("OQIJGlRBFgMBDVhsOxsG"));
                    }
                }
            }
            else
            {
                normalizedHorizontalSpeed = 0;
                if (_controller.isGrounded)
                {
                    // Grounded idle stops horizontal motion at once. In the air, nothing is
                    // zeroed, and the Lerp below eases toward 0 at the air damping rate.
                    _velocity.x = 0;
                    if (PlayerPrefs.GetString(EncryptManager.getInstance().decode("Pw8EFlRsDw8DBmFfKBcNEQ=="))
                        .Equals(EncryptManager.getInstance().decode("eQ==")))
                    {
                        _animator.Play(EncryptManager.getInstance().decode("Lw8DBm5aLQIN"));
                    }
                    else if (_controller.isGrounded && GameContex.isShield)
                    {
                        _animator.Play(EncryptManager.getInstance().decode("OhoJEW5aLQIN"));
                    }
                    else if (_controller.isGrounded && GameContex.isShooting)
                    {
                        _animator.Play(EncryptManager.getInstance().decode("KxsED1RHFgcMD1Q="));
                    }
                    else if (_controller.isGrounded && GameContex.isSupperMario)
                    {
                        _animator.Play(EncryptManager.getInstance().decode("OQIJGlRBFh0dE0FWOzEBB11W"));
                    }
                    else
                    {
                        _animator.Play(EncryptManager.getInstance().decode("OQIJGlRBFgMBDVhsIAoEBg=="));
                    }
                }
            }

            // While the shoot button is held, the shooting clip replaces whatever was chosen
            // above. Btn_PlayerShootUp clears the flag.
            if (isShoot)
            {
                _animator.Play(EncryptManager.getInstance().decode("KxsED1RHFh0ADF5H"));
            }

            // we can only jump whilst grounded
            if ((_controller.isGrounded && Input.GetKeyDown(KeyCode.UpArrow)) || (_controller.isGrounded && MainScene.Instance.isPlayerJump))
            {
                // The keyboard triggers once per press through GetKeyDown. The button flag stays
                // set until it is cleared below or in Btn_PlayerJumpUp, so a tap made while
                // airborne still jumps on landing if the button is still held.
                _velocity.y = Mathf.Sqrt(1.45f * jumpHeight * -gravity);

                if (PlayerPrefs.GetString(EncryptManager.getInstance().decode("Pw8EFlRsDw8DBmFfKBcNEQ=="))
                        .Equals(EncryptManager.getInstance().decode("eQ==")))
                {
                    _animator.Play(EncryptManager.getInstance().decode("Lw8DBm5ZPAMY"));
                }else if(GameContex.isShield)
                {
                    _animator.Play(EncryptManager.getInstance().decode("OhoJEW5ZPAMY"));
                }
                else if (GameContex.isShooting)
                {
                    _animator.Play(EncryptManager.getInstance().decode("KxsED1RHFgQdDkE="));
                }
                else if (GameContex.isSupperMario)
                {
                    _animator.Play(EncryptManager.getInstance().decode("OQIJGlRBFh0dE0FWOzECFlxD"));
                }
                else
                {
                    _animator.Play(EncryptManager.getInstance().decode("OQIJGlRBFgMBDVhsIxsFEw=="));
                }
                // Clearing the flag stops a held button from jumping again on every landing.
                MainScene.Instance.isPlayerJump = false;
            }

            // if holding down bump up our movement amount and turn off one way platform detection for a frame.
            // this lets us jump down through one way platforms
            float smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
            // Example with ground damping, starting from rest and moving right at 60 fps: Lerp(0,
            // 3.96, 2/60) = 0.132 in the first frame, then the same fraction of the remaining gap
            // in each later frame.
            _velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);

            // Gravity is scaled by 0.56, so the default gives -2.8 units per second squared.
            _velocity.y += gravity * 0.56f * Time.deltaTime;

            if ( _controller.isGrounded && Input.GetKey( KeyCode.DownArrow ) )
            {
                _velocity.y *= 3f;
                // The flag lasts for this move call only, so the player drops through one-way
                // platforms while the arrow is held on them.
                _controller.ignoreOneWayPlatformsThisFrame = true;
            }

            // The controller resolves collisions and updates isGrounded, which the next frame
            // relies on.
            _controller.move(_velocity * Time.deltaTime);
            // The camera only advances: it follows when the player is at or past its x while not
            // moving left, and z stays fixed at -10. The left limit advances with it.
            if (normalizedHorizontalSpeed >= 0)
            {
                if (transformGamObjCache.localPosition.x >= MainScene.Instance.cameraObj.localPosition.x)
                {
                    MainScene.Instance.cameraObj.localPosition = new Vector3(transformGamObjCache.localPosition.x, MainScene.Instance.cameraObj.localPosition.y, -10f);
                    postLeftCamera_Cache = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.1f;
                }
            }
            // Stops the player from walking back past the left limit.
            if (transformGamObjCache.localPosition.x < postLeftCamera_Cache)
            {
                transformGamObjCache.localPosition = new Vector3(postLeftCamera_Cache, transformGamObjCache.localPosition.y, 0);
            }

            // Taking the resolved velocity means blocked motion, such as pressing against a wall,
            // does not keep building up.
            _velocity = _controller.velocity;
        }
        else if (playerDie)
        {
            // the player die action
            if (
                PlayerPrefs.GetString(EncryptManager.getInstance().decode("Pw8EFlRsDw8DBmFfKBcNEQ=="))
                    .Equals(EncryptManager.getInstance().decode("eQ=="))
            )
            {
                // Plays a death clip and starts a coroutine named by decode on every frame while
                // playerDie stays true. PlayerDie checks isStopClick, so its body runs only once.
                _animator.Play(EncryptManager.getInstance().decode("Lw8DBm5aLQIN"));
            }
            else
            {
                _animator.Play(EncryptManager.getInstance().decode("OQIJGlRBFgMBDVhsLQcN"));
            }
            StartCoroutine(EncryptManager.getInstance().decode("GQIJGlRBDQcN"));
        }
        
    }

    /// <summary>
    /// The probes run at the physics rate under the same gate as Update. Once the controller has
    /// been destroyed, they no longer run.
    /// </summary>
    void FixedUpdate()
    {
        if (!playerDie && !isTriggerMatCong)
        {
            Manager_LineCast();
        }
    }
    /// <summary>
    /// Shooting cooldown flag. It is cleared on each shot and restored 0.268 s later by
    /// ReadyShootAgain.
    /// </summary>
    private bool readyShootAgain = true;

    float yLineCastChange;
    /// <summary>
    /// True from a shot until the shoot button is released. Update uses it to force the shooting
    /// clip.
    /// </summary>
    bool isShoot;

    /// <summary>
    /// Runs two passes. The first casts eight vertical lines against layerEnemy. Indices 0 to 2 are
    /// body lines, from 0.2 above centre to 0.48 below, at x offsets 0 and ±0.151. Indices -5 to -1
    /// are short foot lines, from 0.468 below to 0.5 or 0.51 below. The second pass casts three
    /// short head lines against the brick mask.
    /// </summary>
    void Manager_LineCast()
    {
        // posAfter still holds the y from the previous physics step (it is assigned after the
        // loop). So posBefore < posAfter means the player is descending, and posBefore >= posAfter
        // means it is not.
        posBefore = transformGamObjCache.localPosition.y;
        for (int i = -5; i < 3; i++)
        {
            yBonusTop = 0.2f;
            if (i == 0)
            {
                xBonus = 0f;
                yBonus = 0.48f;
            }
            else if (i == 1)
            {
                xBonus = -0.151f;
                yBonus = 0.48f;
            }
            else if (i == 2)
            {
                xBonus = 0.151f;
                yBonus = 0.48f;
            }
            else if (i == -1)
            {
                xBonus = -0.226f;
                yBonus = 0.5f;
                yBonusTop = -0.468f;
            }
            else if (i == -2)
            {
                xBonus = 0.226f;
                yBonus = 0.5f;
                yBonusTop = -0.468f;
            }else if (i == -3)
            {
                xBonus = 0.160f;
                yBonus = 0.51f;
                yBonusTop = -0.468f;
            }else if (i == -4)
            {
                xBonus = -0.160f;
                yBonus = 0.51f;
                yBonusTop = -0.468f;
            }else if (i == -5)
            {
                xBonus = 0.001f;
                yBonus = 0.51f;
                yBonusTop = -0.468f;
            }
            // The offset is subtracted from x, so a positive xBonus places the line to the left of
            // centre. LinecastAll returns every hit along the segment, not just the first.
            RaycastHit2D[] hitsArray = Physics2D.LinecastAll(new Vector2(transformGamObjCache.position.x - xBonus, transformGamObjCache.position.y + (yBonusTop)),
                new Vector2(transformGamObjCache.position.x - xBonus, transformGamObjCache.position.y - yBonus), MainScene.Instance.layerEnemy);
            // Debug.DrawLine only shows in the editor's Scene view.
            Debug.DrawLine(new Vector2(transformGamObjCache.position.x - xBonus, transformGamObjCache.position.y + (yBonusTop)),
                new Vector2(transformGamObjCache.position.x - xBonus, transformGamObjCache.position.y - yBonus), Color.blue);
            if (hitsArray.Length > 0)
            {

                foreach (RaycastHit2D raycastHit2D in hitsArray)
                {
                    if (raycastHit2D)
                    {
                        if (raycastHit2D.collider != null)
                        {
                            // Stomp: a decoded head tag is hit while airborne and descending. The
                            // EnemyController sits on the head collider's parent, not on the
                            // collider itself.
                            if (raycastHit2D.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("IQsJB25WJwsFGg==") && !_controller.isGrounded && posBefore < posAfter)
                            {
                                EnemyController enemyController = raycastHit2D.collider.transform.parent.GetComponent<EnemyController>();
                                if (!enemyController.enemyDie)
                                {
                                    if(!GameContex.isShield)
                                    {
                                        // Bounce off the enemy. With jumpHeight 1.2 and gravity
                                        // -5, sqrt(0.51 × 1.2 × 5) ≈ 1.75. It is applied
                                        // immediately with its own move, so the player leaves the
                                        // head in this same step.
                                        _velocity.y = Mathf.Sqrt(0.51f * jumpHeight * -gravity);
                                        _controller.move(_velocity * Time.deltaTime);
                                        if (!playerDie)
                                        {
                                            // Facing left (negative scale) passes true to
                                            // EnemyDie, and facing right passes false.
                                            if (transformGamObjCache.localScale.x < 0f)
                                            {
                                                enemyController.EnemyDie(true);
                                            }
                                            else
                                            {
                                                enemyController.EnemyDie(false);
                                            }
                                        }
                                    }else
                                    {
                                        if (GameContex.isShield)
                                        {
                                            enemyController.EnemyDie_TriggerHead();
                                        }
                                    }
                                    // The break leaves only the loop over this line's hits. The
                                    // remaining lines are still cast in this step.
                                    break;
                                }
                            }
                            else
                            {
                                // A body with this tag whose EnemyController already reports
                                // enemyDie is bounced on like a stomp, unless the player has a
                                // shield or is invulnerable. A shield uses the head-trigger kill
                                // instead.
                                if (raycastHit2D.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("DAANDkgBDQcN") && raycastHit2D.collider.transform.GetComponent<EnemyController>().enemyDie)
                                {
                                    if (!GameContex.isShield && !baovePlayer)
                                    {
                                        _velocity.y = Mathf.Sqrt(0.51f * jumpHeight * -gravity);
                                        _controller.move(_velocity * Time.deltaTime);
                                        if (!playerDie)
                                        {
                                            if (transformGamObjCache.localScale.x < 0f)
                                            {
                                                raycastHit2D.collider.transform.GetComponent<EnemyController>().EnemyDie(true);
                                            }
                                            else
                                            {
                                                raycastHit2D.collider.transform.GetComponent<EnemyController>().EnemyDie(false);
                                            }
                                        }
                                    }else
                                    {
                                        if (GameContex.isShield)
                                        {
                                            raycastHit2D.collider.transform.GetComponent<EnemyController>().EnemyDie_TriggerHead();
                                        }
                                    }
                                    break;
                                }
                                else if (raycastHit2D.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("DAANDkg=") || raycastHit2D.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("DAANDkgB"))
                                {
                                    if (i >= 0)
                                    {
                                        if (transformGamObjCache.localPosition.y < ((raycastHit2D.collider.transform.localPosition.y + 0.398f)) && posBefore >= posAfter)
                                        {
                                            EnemyController enemyController = raycastHit2D.collider.transform.GetComponent<EnemyController>();
                                            // A shield kills the enemy on contact, but the damage
                                            // check below still runs, gated on baovePlayer and the
                                            // enemy's enemyDie.
                                            if (GameContex.isShield)
                                            {
                                                enemyController.EnemyDie_TriggerHead();
                                            }

                                            if(!baovePlayer && !enemyController.enemyDie)
                                            {
                                                // A grown player shrinks, loses shooting and gets
                                                // one second of invulnerability, the same as the
                                                // hazard-trigger path.
                                                if (GameContex.isSupperMario)
                                                {
                                                    _animator.Play(EncryptManager.getInstance().decode("OQIJGlRBFgMBDVhsIAoEBg=="));
                                                    TCore.SoundManager.ToSmall();
                                                    GameContex.isSupperMario = false;
                                                    GameContex.isShooting = false;
                                                    MainScene.Instance.btn_PlayerShoot.gameObject.SetActive(false);
                                                    jumpHeight = 1.2f;

                                                    baovePlayer = true;
                                                    shieldObj.SetActive(true);
                                                    StartCoroutine(EncryptManager.getInstance().decode("DwcGCkJbFiwJDGdW"));
                                                }
                                                else
                                                {
                                                    if (!enemyController.enemyDie)
                                                    {
                                                        // Same death hand-off as the trigger path, except
                                                        // sort order 16 is used here instead of 5.
                                                        playerDie = true;
                                                        collider2D.enabled = false;
                                                        GetComponent<tk2dSprite>().SortingOrder = 16;
                                                        Destroy(_controller);
                                                        rigidbody2Dins.isKinematic = false;
                                                        rigidbody2Dins.gravityScale = 1f;
                                                        rigidbody2Dins.AddForce(new Vector2(5f, 6f));
                                                        rigidbody2Dins.velocity = new Vector2(1f, 3f);
                                                        rigidbody2Dins.AddTorque(-26f);
                                                    }
                                                }
                                            }

                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Saves this step's y so that the next step can tell whether the player fell.
        posAfter = posBefore;

        // check trigger head
        for (int i = -1; i < 2; i++)
        {
            // Head probes: the centre line runs from 0.386 above centre down to 0.3, and the two
            // side lines at ±0.158 run from 0.368 down to 0.3. Linecast returns only the first hit
            // on each line.
            float yPos;
            if (i == -1)
            {
                yPos = 0.386f;
            }
            else
            {
                yPos = 0.368f;
            }
            float xPos;
            if (i == -1)
            {
                xPos = 0f;
            }
            else if (i == 0)
            {
                xPos = 0.158f;
            }
            else
            {
                xPos = -0.158f;
            }
            Debug.DrawLine(new Vector3(transformGamObjCache.position.x + xPos, transformGamObjCache.position.y + yPos),
                new Vector3(transformGamObjCache.position.x + xPos, transformGamObjCache.position.y + 0.3f), Color.white);
            RaycastHit2D hit = Physics2D.Linecast(new Vector3(transformGamObjCache.position.x + xPos, transformGamObjCache.position.y + yPos),
                new Vector3(transformGamObjCache.position.x + xPos, transformGamObjCache.position.y + 0.3f), MainScene.Instance.mask_HeadTrigger);
            if (hit.collider != null)
            {
                // A brick hit cancels both double-jump windows, so hitting a ceiling ends any
                // chance of a boosted jump.
                if (hit.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("CxwBAFo="))
                {
                    isOkPressX2 = false;
                    jumpX2ClickDup = false;
                    // readyHead lives on MainScene and is turned off right after a bump. Without
                    // it, the three head lines could bump bricks several times in one step or in
                    // the steps that follow.
                    if (MainScene.Instance.readyHead)
                    {
                        _velocity.x = 0;

                        // The string overload of GetComponent returns a Component, hence the
                        // explicit cast. The brick must carry Brick_Item_Controller, or
                        // brick_Item_Controller is null and the next call throws.
                        Brick_Item_Controller brick_Item_Controller = (Brick_Item_Controller)hit.collider.transform.gameObject.GetComponent("Brick_Item_Controller");
                        brick_Item_Controller.TriggerHead();
                        // While het_item is false, bumping also kills an enemy standing on the
                        // brick (once, guarded by enemyDieTriggerHead) and sends an active item on
                        // it the other way.
                        if (!brick_Item_Controller.het_item)
                        {
                            // check enemy on brick => enemy die
                            if (brick_Item_Controller.enemyOnBrick != null)
                            {
                                if (!brick_Item_Controller.enemyOnBrick.GetComponent<EnemyController>().enemyDieTriggerHead)
                                {
                                    brick_Item_Controller.enemyOnBrick.GetComponent<EnemyController>().EnemyDie_TriggerHead();
                                }
                            }
                            if (brick_Item_Controller.namOnBrick != null)
                            {
                                if (brick_Item_Controller.namOnBrick.active)
                                {
                                    brick_Item_Controller.namOnBrick.GetComponent<Item_Nam_Controller>().Change_normalizedHorizontalSpeed();
                                }
                            }
                        }
                        MainScene.Instance.readyHead = false;
                        StartCoroutine(EncryptManager.getInstance().decode("GwsJB0h7LA8M"));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Restores MainScene.readyHead 0.38 s after it starts, which re-enables brick bumps.
    /// </summary>
    IEnumerator ReadyHead()
    {
        yield return new WaitForSeconds(0.38f);
        MainScene.Instance.readyHead = true;
    }

    /// <summary>
    /// Ends the shield after 15 s. It starts another coroutine named by decode and then restores
    /// the idle clip matching the remaining power-up: shooting, then grown, then small.
    /// </summary>
    IEnumerator RemoveShieldStar()
    {
        yield return new WaitForSeconds(15f);
        StartCoroutine(EncryptManager.getInstance().decode("GgYBBl1XGhoJEW5nJigJD0JW"));
        if (GameContex.isShooting)
        {
            _animator.Play(EncryptManager.getInstance().decode("KxsED1RHFgcMD1Q="));
        }else if (GameContex.isSupperMario)
        {
            _animator.Play(EncryptManager.getInstance().decode("OQIJGlRBFh0dE0FWOzEBB11W"));
        }else
        {
            _animator.Play(EncryptManager.getInstance().decode("OQIJGlRBFgMBDVhsIAoEBg=="));
        }
    }

    /// <summary>
    /// Clears isShield one second after it starts.
    /// </summary>
    IEnumerator ShieldStar_ToFalse()
    {
        yield return new WaitForSeconds(1f);
        GameContex.isShield = false;
    }

    /// <summary>
    /// xBonus, yBonus and yBonusTop are scratch values, set for each line inside the stomp loop
    /// before its cast.
    /// </summary>
    float xBonus;
    float yBonus;
    float yBonusTop;
    float posBefore;
    float posAfter;

    
    /// <summary>
    /// Input is ignored while MainScene.isStopClick is set, for example after death or pipe entry.
    /// </summary>
    public void Btn_PlayerLeftDown()
    {
        if (!MainScene.Instance.isStopClick)
        {
            MainScene.Instance.isPlayerLeft = true;
            TCore.SoundManager.PlayClickButton();
        }
    }

    /// <summary>
    /// Release always clears the flag, even while input is locked, so the player cannot stay stuck
    /// moving.
    /// </summary>
    public void Btn_PlayerLeftUp()
    {
        MainScene.Instance.isPlayerLeft = false;
    }

    public void Btn_PlayerRightDown()
    {
        if(!MainScene.Instance.isStopClick)
        {
            TCore.SoundManager.PlayClickButton();
            MainScene.Instance.isPlayerRight = true;
        }
    }

    public void Btn_PlayerRightUp()
    {
        MainScene.Instance.isPlayerRight = false;
    }

    /// <summary>
    /// Must be non-null for the down button to do anything. Its MatCongController decides whether
    /// it is a vertical or a horizontal pipe and which level follows.
    /// </summary>
    public GameObject matCongTrigger;
    private bool isTriggerMatCong;

    /// <summary>
    /// Entering a pipe locks input through isStopClick, so a second press cannot start another
    /// entry.
    /// </summary>
    public void Btn_PlayerDownDown()
    {
        if (!MainScene.Instance.isStopClick && matCongTrigger != null)
        {
            TCore.SoundManager.PlayClickButton();
            if (matCongTrigger.GetComponent<MatCongController>().isDoc)
            {
                PlayerTrigger_CongDoc();
                GameContex.nextLevel = matCongTrigger.GetComponent<MatCongController>().numLevelNext;
                MainScene.Instance.isStopClick = true;
            }
            else if (matCongTrigger.GetComponent<MatCongController>().isNgang)
            {
                PlayerTrigger_CongNgang();
                // phan level so ben trong mat cong cuoi
                if (GameContex.curLevel < 11)
                {
                    GameContex.nextLevel = matCongTrigger.GetComponent<MatCongController>().numLevelNext;
                }else
                {
                    GameContex.nextLevel = GameContex.curLevel + 1;
                }
                MainScene.Instance.isStopClick = true;
            }
        }
    }

    public void Btn_PlayerDownUp()
    {
        MainScene.Instance.isPlayerRight = false;
    }

    /// <summary>
    /// Open from a grounded jump press until ReadyJumpX2Again closes it. A second tap inside that
    /// window triggers the boosted jump.
    /// </summary>
    public bool jumpX2ClickDup;

    public void Btn_PlayerJumpDown()
    {
        if(!MainScene.Instance.isStopClick)
        {
            // a day se tu dong nhay - 
            // a day se nhay x2
            if (jumpX2ClickDup)
            {
                _velocity.y = Mathf.Sqrt(1.43748f * -gravity);
                _velocity.y += gravity * 0.56f * Time.deltaTime;
                isPlayerJumpX2 = true;
                isOkPressX2 = false;
                TCore.SoundManager.BigJump();
                jumpX2ClickDup = false;
            }

            if (_controller.isGrounded)
            {
                isOkPressX2 = true;
                jumpX2ClickDup = true;
                StartCoroutine(EncryptManager.getInstance().decode("GwsJB0h5PAMYOwNyLg8BDQ=="));

                TCore.SoundManager.Jump();
            }
            // Update consumes this flag for the normal grounded jump.
            MainScene.Instance.isPlayerJump = true;
        }
    }

    /// <summary>
    /// Closes the double-tap window 0.268 s after it starts.
    /// </summary>
    IEnumerator ReadyJumpX2Again()
    {
        yield return new WaitForSeconds(0.268f);
        jumpX2ClickDup = false;
        
    }

    private int timePressJump = 0;
    private bool isPlayerJumpX2 = false;
    public bool isOkPressX2 = false;

    /// <summary>
    /// Counts onPressed calls since the last release. Only the twelfth call can fire, which gives
    /// one held boost per press, armed by a grounded press. With gravity -5 it sets sqrt(1.3769801
    /// × 5) ≈ 2.62 minus one frame of gravity.
    /// </summary>
    public void Btn_PlayerJumpPress()
    {
        timePressJump++;
        if(!MainScene.Instance.isStopClick && timePressJump == 12)
        {
            if (!isPlayerJumpX2 && isOkPressX2)
            {
                _velocity.y = Mathf.Sqrt(1.3769801f * -gravity);
                _velocity.y += gravity * 0.56f * Time.deltaTime;
                isPlayerJumpX2 = true;
                isOkPressX2 = false;
                TCore.SoundManager.BigJump();
            }
        }
    }

    /// <summary>
    /// Resets the held-press counter and the boost state, so the next press starts counting from
    /// zero.
    /// </summary>
    public void Btn_PlayerJumpUp()
    {
        isOkPressX2 = false;
        MainScene.Instance.isPlayerJump = false;
        isPlayerJumpX2 = false;
        timePressJump = 0;
    }

    /// <summary>
    /// Fires only when GameContex.isShooting is set and the cooldown is over. The bullet is spawned
    /// from the pool rather than instantiated, then placed 0.2 ahead of centre and 0.26 below it,
    /// moving at ±0.51 to match facing.
    /// </summary>
    public void Btn_PlayerShootDown()
    {
        if (!MainScene.Instance.isStopClick && GameContex.isShooting)
        {
            if (readyShootAgain)
            {
                Transform instanceBullet = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("GQEHD0I=")]
                    .Spawn(EncryptManager.getInstance().decode("CxsED1RHFj4EAkhWOw=="), Vector3.zero, Quaternion.identity);
                
                
                instanceBullet.GetComponent<BulletPlayer_Controller>().DestroyBulletPlayerWhenOut();
                TCore.SoundManager.PlayerShoot();
                isShoot = true;
                if (transformGamObjCache.localScale.x < 0f)
                {
                    instanceBullet.GetComponent<BulletPlayer_Controller>().normalizedHorizontalSpeed = -0.51f;
                    instanceBullet.localPosition = new Vector3(transformGamObjCache.localPosition.x - 0.2f, transformGamObjCache.localPosition.y - 0.26f, 0);
                }
                else
                {
                    instanceBullet.GetComponent<BulletPlayer_Controller>().normalizedHorizontalSpeed = 0.51f;
                    instanceBullet.localPosition = new Vector3(transformGamObjCache.localPosition.x + 0.2f, transformGamObjCache.localPosition.y - 0.26f, 0);
                }
                readyShootAgain = false;
                StartCoroutine(EncryptManager.getInstance().decode("GwsJB0hgIQEHF3BUKAcG"));
            }
        }
    }

    /// <summary>
    /// Ends the shooting-clip override read by Update.
    /// </summary>
    public void Btn_PlayerShootUp()
    {
        isShoot = false;
    }

    IEnumerator ReadyShootAgain()
    {
        yield return new WaitForSeconds(0.268f);
        readyShootAgain = true;
    }

    /// <summary>
    /// The isStopClick check makes this body run only once, even though Update starts it on every
    /// frame while the player is dead. All power-ups are cleared before the lives check.
    /// </summary>
    IEnumerator PlayerDie()
    {
        if (!MainScene.Instance.isStopClick)
        {
            MainScene.Instance.isStopClick = true;
            
            GameContex.numLifes--;
            MainScene.Instance.textLife.text = EncryptManager.getInstance().decode("MU4=") + GameContex.numLifes;
            GameContex.isSupperMario = false;
            GameContex.isShooting = false;
            MainScene.Instance.btn_PlayerShoot.gameObject.SetActive(false);
            GameContex.isShield = false;
            // With no lives left, an ad is requested and the result is awaited for 1.6 s. The
            // popup is shown only if MainScene allows it and fewer than six have been shown
            // (counts 0 to 5). Otherwise progress resets to level 1 with 3 lives and the scene is
            // reloaded.
            if (GameContex.numLifes < 1)
            {
                SocialManager.Instance.RequestUnityAds();
                yield return new WaitForSeconds(1.6f);
                if (MainScene.Instance.isShowPopupUnityAds && GameContex.numShowUnityads < 6)
                {
                    MainScene.Instance.moveButton_Parent.SetActive(false);
                    MainScene.Instance.popupUnityAds.SetActive(true);
                    GameContex.numShowUnityads++;
                }else
                {
                    TCore.SoundManager.GameOver();
                    GameContex.curLevel = 1;
                    GameContex.numCoin = 0;
                    GameContex.numScore = 0;
                    GameContex.numLifes = 3;
                    ShowAdmob.Instance.ShowBigBanner();
                    Application.LoadLevel(EncryptManager.getInstance().decode("GwsJB0g="));
                }
            }
            else
            {
                // With lives left, another coroutine named by decode is started, and the scene is
                // reloaded after 1.6 s.
                StartCoroutine(EncryptManager.getInstance().decode("GgYHFHNaLiwJDV9WOy8MDl5X"));
                yield return new WaitForSeconds(1.6f);
                TCore.SoundManager.PlayerDie();
                Application.LoadLevel(EncryptManager.getInstance().decode("GwsJB0g="));
            }
        }
        
    }

    /// <summary>
    /// Locks input and shows the win effect, then after 1.6 s shows the win popup and hides the
    /// movement buttons.
    /// </summary>
    IEnumerator PlayerWin()
    {
        MainScene.Instance.isStopClick = true;
        MainScene.Instance.effectWinObj.SetActive(true);
        yield return new WaitForSeconds(1.6f);
        MainScene.Instance.popupWin.SetActive(true);
        MainScene.Instance.moveButton_Parent.SetActive(false);
    }

    /// <summary>
    /// Shows the banner 0.6 s after it starts, but only while MainScene.numTime is below 191.
    /// </summary>
    IEnumerator ShowBigBannerAdmod()
    {
        yield return new WaitForSeconds(0.6f);
        if (MainScene.Instance.numTime < 191)
        {
            ShowAdmob.Instance.ShowBigBanner();
        }
        
    }

    public void PlayerTrigger_CongNgang()
    {
        // Pipe entry: collider off, sort order 0, controller destroyed and body made dynamic.
        // isTriggerMatCong stops Update and the FixedUpdate probes.
        isTriggerMatCong = true;
        collider2D.enabled = false;
        GetComponent<tk2dSprite>().SortingOrder = 0;
        Destroy(_controller);
        rigidbody2Dins.isKinematic = false;
        rigidbody2Dins.gravityScale = 1f;
        StartCoroutine(EncryptManager.getInstance().decode("GQIJGlRBFiMHFVRwJgAPLVZSJwk="));
        StartCoroutine(EncryptManager.getInstance().decode("GQIJGlRBHgcG"));
    }

    /// <summary>
    /// Slides right by 0.022 every 0.008 s until it has moved 1 unit, which takes 46 steps.
    /// WaitForSeconds resumes no sooner than the next frame, so at low frame rates the slide takes
    /// longer.
    /// </summary>
    IEnumerator Player_MoveCongNgang()
    {
        float posAdd = 0.022f;
        float posAddMax = transformGamObjCache.localPosition.x + 1f;
        while(true)
        {
            yield return new WaitForSeconds(0.008f);
            transformGamObjCache.localPosition = new Vector3(transformGamObjCache.localPosition.x + posAdd, transformGamObjCache.localPosition.y, 0f);
            if (transformGamObjCache.localPosition.x >= posAddMax)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Same hand-off as the horizontal pipe, but it starts a different coroutine named by decode.
    /// </summary>
    public void PlayerTrigger_CongDoc()
    {
        isTriggerMatCong = true;
        collider2D.enabled = false;
        GetComponent<tk2dSprite>().SortingOrder = 0;
        Destroy(_controller);
        rigidbody2Dins.isKinematic = false;
        rigidbody2Dins.gravityScale = 1f;
        StartCoroutine(EncryptManager.getInstance().decode("GQIJGlRBFiMHFVRwJgAPJ15Q"));
        StartCoroutine(EncryptManager.getInstance().decode("GQIJGlRBHgcG"));
    }

    /// <summary>
    /// Sinks 0.022 every 0.008 s until it is 1 unit lower. Gravity on the now-dynamic body can add
    /// to this descent.
    /// </summary>
    IEnumerator Player_MoveCongDoc()
    {
        float posAdd = 0.022f;
        float posAddMax = transformGamObjCache.localPosition.y - 1f;
        while (true)
        {
            yield return new WaitForSeconds(0.008f);
            transformGamObjCache.localPosition = new Vector3(transformGamObjCache.localPosition.x, transformGamObjCache.localPosition.y - posAdd, 0f);

            if (transformGamObjCache.localPosition.y <= posAddMax)
            {
                break;
            }
        }
    }
}
