/*
 * Drives a pooled player projectile through CharacterController2D, easing its x speed toward
 * normalizedHorizontalSpeed * runSpeed each frame. FixedUpdate casts two horizontal lines against
 * bulletMask. On an enemy with a matching tag, it kills the enemy, zeroes the local position and
 * despawns the bullet. Two further lines against bulletDoiHuong despawn the bullet on any hit.
 * DestroyBulletPlayerWhenOut sets up a timed despawn that also clears the velocity.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class BulletPlayer_Controller : MonoBehaviour {

	[HideInInspector]
	public float normalizedHorizontalSpeed = 0;
	CharacterController2D _controller;
	RaycastHit2D _lastControllerColliderHit;
	Vector3 _velocity;

	public float gravity = -36f;
	public float runSpeed = 8.8f;
	public float groundDamping = 20f; // how fast do we change direction? higher means faster
	public float inAirDamping = 5f;

	List<string> listNameBrickTrigger = new List<string>();

	float postCamera_EnemyOutX;
	float postCamera_EnemyOutY;


	public LayerMask bulletMask;
	public LayerMask bulletDoiHuong;


	int numTrigger;
	bool isDeleteBullet;

	public bool isLeft;

	Transform transform_Cache;

	void Awake () 
	{
		// Sums two camera-related local y values; this needs MainScene.Instance to exist before
		// this Awake runs.
		postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y +  MainScene.Instance.cameraObj.localPosition.y;
		
		_controller = GetComponent<CharacterController2D>();

		// listen to some events for illustration purposes
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;

		transform_Cache = transform;
	}
	
	#region Event Listeners
	
	void onControllerCollider( RaycastHit2D hit )
	{
		// bail out on plain old ground hits cause they arent very interesting
		if( hit.normal.y == 1f ) return;
	}
	

	void onTriggerEnterEvent( Collider2D col )
	{
	}
	
	
	void onTriggerExitEvent( Collider2D col )
	{
	}

	void OnTriggerEnter2D (Collider2D col) 
	{
		
	}
	
	#endregion
	
	
	void Update ()
	{

		ItemStartRun();
	}

	void FixedUpdate ()
	{

		for(int i = 0 ; i <= 1 ; i++)
		{
			float pos;

			if(i == 0)
			pos = -0.056f;
			else
			pos = 0.098f;
			
			RaycastHit2D listGround_Trigger = Physics2D.Linecast(new Vector2(transform.position.x - 0.151f, transform.position.y - pos ), new Vector2(transform.position.x + 0.151f , transform.position.y - pos), bulletMask);
			
			Debug.DrawLine(new Vector2(transform.position.x - 0.151f, transform.position.y - pos),new Vector2(transform.position.x + 0.151f, transform.position.y - pos), Color.green);
			
			if (listGround_Trigger)
			{
				
				// ATTACK ENEMY
				if(listGround_Trigger.transform.gameObject.tag == EncryptManager.getInstance ().decode ("DAANDkg=") || listGround_Trigger.transform.gameObject.tag == EncryptManager.getInstance ().decode ("DAANDkgB") || listGround_Trigger.transform.gameObject.tag == EncryptManager.getInstance ().decode ("DAANDkgBDQcN"))
				{
					listGround_Trigger.transform.GetComponent<EnemyController>().EnemyDie_TriggerHead();
					// The local position is zeroed before Despawn, so the pooled object starts
					// from the origin when reused.
					transform.localPosition = Vector3.zero;
					PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("GQEHD0I=")].Despawn(gameObject.transform);
				}
				else if(listGround_Trigger && listGround_Trigger.transform.gameObject.tag == EncryptManager.getInstance ().decode ("AQEJIl9nIQcc"))
				{
					listGround_Trigger.transform.GetComponent<EnemyHoaController>().EnemyHoa_Die();
					transform.localPosition = Vector3.zero;
					PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("GQEHD0I=")].Despawn(gameObject.transform);
				}

			}

		}

		//trigger Rao de nuot phao
		for(int i = 0 ; i <= 1 ; i++)
		{
			float pos;
			
			if(i == 0)
				pos = 0.038f;
			else
				pos = -0.038f;
			
			// Two lines at 0.038 above and below the centre, cast right to left. Any hit despawns
			// the bullet, whatever the tag.
			RaycastHit2D listGround_Trigger = Physics2D.Linecast(new Vector2(transform.position.x + 0.151f , transform.position.y - pos),new Vector2(transform.position.x - 0.151f, transform.position.y - pos), bulletDoiHuong);
			
			Debug.DrawLine(new Vector2(transform.position.x + 0.151f, transform.position.y - pos), new Vector2(transform.position.x - 0.151f, transform.position.y - pos),Color.blue);
			
			if (listGround_Trigger)
			{
				transform.localPosition = Vector3.zero;
				PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("GQEHD0I=")].Despawn(gameObject.transform);
				
			}
		}

	}

	public void DestroyBulletPlayerWhenOut()
	{
		StartCoroutine (EncryptManager.getInstance().decode("DQsbF0NcMDkABl98PBo="));
	}

	/// <summary>
	/// After 1.6 seconds, clears the stored velocity and the position so the next spawn of this
	/// pooled object does not keep its old motion.
	/// </summary>
	IEnumerator DestroyWhenOut()
	{
		yield return new WaitForSeconds (1.6f);

		_velocity = Vector3.zero;
		transform.localPosition = Vector3.zero;

		PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("GQEHD0I=")].Despawn(gameObject.transform);
	}

	void ItemStartRun()
	{

		// Example: groundDamping 20 at deltaTime 0.02 gives a Lerp factor of 0.4. Starting from x
		// speed 0 with normalizedHorizontalSpeed 1, one frame gives 0.4 * 8.8 = 3.52.
		var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?

		_velocity.x = Mathf.Lerp( _velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor );
		
		_controller.move( _velocity * Time.deltaTime );
		
		// grab our current _velocity to use as a base for all calculations
		_velocity = _controller.velocity;

	}
  
}
