/*
 * Drives a bouncing item that rises 0.2 units out of its spawn point, then hops sideways under
 * gravity through the Prime31 CharacterController2D. Nam_MoveUp sets startRun at the end of the
 * climb, and from then on Update calls ItemStartRun every frame. A vertical probe on the leading
 * side reverses direction when it hits groundMaskBrick, and DestroyWhenOut removes the item once
 * it falls behind and below the camera.
 */
using UnityEngine;
using System.Collections;
using Prime31;
public class Item_Sao_Controller : MonoBehaviour
{
	[HideInInspector]
	private float normalizedHorizontalSpeed;
	
	private CharacterController2D _controller;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;
	private float postCamera_EnemyOutX, postCamera_EnemyOutY;
	private bool startRun;
	private float posY_StartRun;
	public LayerMask groundMaskBrick;
	public float gravity = -36;
	public float runSpeed = 8.8f;
	public float groundDamping = 20f;
	public float inAirDamping = 5f;
	/// <summary>
	/// The probe starts at x + 0.21, ahead of the rightward start, and its sign flips on every turn
	/// so the probe stays on the leading side.
	/// </summary>
	private float revertBrick = -0.21f;
	void Awake ()
	{
		postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
		posY_StartRun = this.transform.localPosition.y + 0.2f;
		_controller = GetComponent<CharacterController2D> ();

		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		normalizedHorizontalSpeed = 0.22f;
		
		// These coroutines are named by encoded strings, so they resolve only at run time.
		StartCoroutine(EncryptManager.getInstance().decode("DQsbF0NcMDkABl98PBo="));
		StartCoroutine(EncryptManager.getInstance().decode("Bw8FPHxcPws9Ew=="));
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
	}
	void Update ()
	{
		if (startRun)
		{
			ItemStartRun ();
		}
		
		// The same leading-edge probe as the walking item, spanning y - 0.21 to y + 0.211. A hit
		// flips the speed, the sprite scale and the probe side together.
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
	
	/// <summary>
	/// Re-checks every 3.6 s until the item is behind the camera's left post by more than 3.98
	/// units and at or below the height recorded in Awake. The loop ends only after Destroy.
	/// </summary>
	private IEnumerator DestroyWhenOut ()
	{
		while (true)
		{
			yield return new WaitForSeconds (3.6f);
			postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x
				- 3.98f;
			if (postCamera_EnemyOutX >= this.transform.localPosition.x)
			{
				if (postCamera_EnemyOutY >= this.transform.localPosition.y)
				{
					Destroy (this.gameObject);
					break;
				}
			}
		}
	}
	
	
	
	void ItemStartRun ()
	{
		if (_controller.isGrounded)
		{
			// Each landing restarts the hop. With gravity -36 the speed is √(1.26 × 36) ≈ 6.73,
			// which gives a peak of 6.73² / 72 ≈ 0.63 units.
			_velocity.y = Mathf.Sqrt (1.26f * -gravity);
		}
		var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping;
		// Eases toward 0.22 × 8.8 ≈ 1.94 units per second horizontally.
		_velocity.x = Mathf.Lerp (_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
		_velocity.y += gravity * Time.deltaTime;
		_controller.move (_velocity * Time.deltaTime);
		_velocity = _controller.velocity;
			
	}
	
	
	
	private IEnumerator Nam_MoveUp ()
	{
		float posAdd = 0.001f;
		while (true)
		{
			yield return new WaitForSeconds (0.005f);
			this.transform.localPosition = new Vector3 (transform.localPosition.x
			                                            , transform.localPosition.y + posAdd, 0);
			
			// The climb needs 200 steps of 0.001, each taking at least one frame.
			if (this.transform.localPosition.y >= posY_StartRun)
			{
				startRun = true;
				break;
			}
			
		}
	}
	
	
}
