/*
 * Drives an item that climbs out of its starting spot and then walks sideways under gravity.
 * Nam_MoveUp raises it until it has climbed 0.56 units and then sets startRun, after which Update
 * feeds ItemStartRun each frame so the Prime31 CharacterController2D moves it. Every frame a short
 * vertical probe on the leading side turns it around when it touches groundMaskBrick. While
 * overlapping a tagged brick it registers itself on that brick's Brick_Item_Controller.
 */
using UnityEngine;
using System.Collections;
using Prime31;
public class Item_Nam_Controller : MonoBehaviour
{
	[HideInInspector]
	public float normalizedHorizontalSpeed;
	private CharacterController2D _controller;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;
	private float postCamera_EnemyOutX, postCamera_EnemyOutY;
	private bool startRun, readyTriggerHead;
	private float posY_StartRun;
	public LayerMask groundMaskBrick;
	public float gravity = -25f;
	public float runSpeed = 6f;
	public float groundDamping = 20f;
	public float inAirDamping = 5f;
	/// <summary>
	/// Sideways offset of the turn-around probe. It starts at -0.21 so the probe sits at x + 0.21,
	/// ahead of the item while it moves right, and it changes sign on every turn so the probe stays
	/// ahead.
	/// </summary>
	private float revertBrick = -0.21f;
	void Awake ()
	{
		postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
		// Target height for Nam_MoveUp: the item climbs 0.56 units above where it spawned before
		// it starts to run.
		posY_StartRun = this.transform.localPosition.y + 0.56f;
		
		_controller = GetComponent<CharacterController2D> ();

		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		normalizedHorizontalSpeed = 0.12f;
		
		// Coroutines are started by names given as encoded strings, so a renamed method is missed
		// with no compile error.
		StartCoroutine(EncryptManager.getInstance().decode("DQsbF0NcMDkABl98PBo="));
		StartCoroutine(EncryptManager.getInstance().decode("Bw8FPHxcPws9Ew=="));
		StartCoroutine(EncryptManager.getInstance().decode("GwsJB0hnOwcPBFRBAQsJBw=="));
	}
	
	void onControllerCollider (RaycastHit2D hit)
	{ 
		if (hit.normal.y == 1f) 
			return;
	}
	void onTriggerEnterEvent (Collider2D col)
	{}
		
	void onTriggerExitEvent (Collider2D col)
	{}
	void OnTriggerEnter2D (Collider2D col)
	{
		// Claims the brick by storing this item on it, replacing any item that was stored there
		// before.
		if (col.CompareTag (EncryptManager.getInstance().decode("CxwBAFo=")))
		{
			col.gameObject.GetComponent<Brick_Item_Controller> ().namOnBrick = this.gameObject;
		}
	}
	/// <summary>
	/// Turns the item around from outside, but only once it is running, so it does nothing while
	/// the item is still climbing.
	/// </summary>
	public void Change_normalizedHorizontalSpeed ()
	{
		if (startRun)
		{
			normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
			this.transform.localScale = new Vector3 (-this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
			revertBrick *= -1;
		}
	}
	void OnTriggerExit2D (Collider2D col)
	{
		if (col.CompareTag (EncryptManager.getInstance().decode("CxwBAFo=")))
		{
			// Clears the brick's reference only if it still points at this item, so a later item
			// that claimed the same brick keeps its claim.
			if (col.gameObject.GetComponent<Brick_Item_Controller> ().namOnBrick == this.gameObject)
			{
				col.gameObject.GetComponent<Brick_Item_Controller> ().namOnBrick = null;
			}
		}
	}
	
	
	void Update ()
	{
		if (startRun)
		{
			ItemStartRun ();
		}
		
		// Vertical probe from y - 0.21 to y + 0.211 at the leading edge. Any groundMaskBrick hit
		// flips the speed, the sprite facing and the probe side together, and this runs even
		// before the item starts running.
		RaycastHit2D groundMapNgang = Physics2D.Linecast (new Vector3 (this.transform.position.x - revertBrick
			, this.transform.position.y - 0.21f)
		                                                  , new Vector3 (this.transform.position.x - revertBrick
			, this.transform.position.y + 0.211f), groundMaskBrick);
		Debug.DrawLine (new Vector3 (this.transform.position.x - revertBrick
			, this.transform.position.y - 0.21f)
		                , new Vector3 (this.transform.position.x - revertBrick
			, this.transform.position.y + 0.211f), Color.blue);
		
		if (groundMapNgang.collider != null)
		{
			normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
			this.transform.localScale = new Vector3 (-this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
			revertBrick *= -1;
		}
	}
	
	IEnumerator ReadyTriggerHead ()
	{
		yield return new WaitForSeconds (1.16f);
		readyTriggerHead = true;
	}
	
	
	/// <summary>
	/// Checks every 5.1 s and destroys the item once it is left of and below the camera edge.
	/// </summary>
	private IEnumerator DestroyWhenOut ()
	{
		yield return new WaitForSeconds (5.1f);
		// This uses the same encoded name as Awake's first StartCoroutine, so that coroutine is
		// started again before the position test.
		StartCoroutine(EncryptManager.getInstance().decode("DQsbF0NcMDkABl98PBo="));
		postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x
			- 3.98f;
		// The item is destroyed only if it lies left of the camera's left post by more than 3.98
		// units and also at or below the camera height recorded in Awake.
		if (postCamera_EnemyOutX >= this.transform.localPosition.x)
		{
			if (postCamera_EnemyOutY >= this.transform.localPosition.y)
			{
				Destroy (this.gameObject);
			}
		}
	}
	
	
	void ItemStartRun ()
	{
		if (_controller.isGrounded)
		{
			_velocity.y = 0f;
		}
		var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping;
		// Eases toward 0.12 × 6 = 0.72 units per second. At 60 fps with ground damping the lerp
		// factor is 1/60 × 20 ≈ 0.33, so about a third of the gap closes each frame.
		_velocity.x = Mathf.Lerp (_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
		_velocity.y += gravity * Time.deltaTime;
		_controller.move (_velocity * Time.deltaTime);
		// Reads back the velocity the controller actually achieved, so the next frame starts from
		// what collisions allowed.
		_velocity = _controller.velocity;
			
	}
	
	
	private IEnumerator Nam_MoveUp ()
	{
		float posAdd = 0.001f;
		while (true)
		{
			// Each step waits at least one frame, so the 0.56-unit climb takes at least 560 steps
			// of 0.001.
			yield return new WaitForSeconds (0.005f);
			this.transform.localPosition = new Vector3 (transform.localPosition.x
			                                            , transform.localPosition.y + posAdd, 0);
			
			if (this.transform.localPosition.y >= posY_StartRun)
			{
				startRun = true;
				break;
			}
			
		}
	}
	
	
}
