/*
 * Moves an enemy bullet left at 1.56 units per second. It returns the bullet to the pool when a
 * 0.302-wide horizontal line through its centre touches a deleteBullet layer, or 3.1 seconds after
 * DestroyBulletEnemyWhenOut is called.
 */
using UnityEngine;
using System.Collections;

public class BulletEnemy_Controller : MonoBehaviour {

	Transform transform_Cache;

	float pos_BulletEnemyOutX;

	public LayerMask deleteBullet;

	void Awake () 
	{
		transform_Cache = gameObject.transform;

	}

	void Update ()
	{
		// Translate works in local space by default, so a rotated bullet would move along its own
		// left axis.
		transform_Cache.Translate(Vector3.left * 1.56f * Time.deltaTime);
	}

	void FixedUpdate ()
	{
		RaycastHit2D listGround_Trigger = Physics2D.Linecast(new Vector2(transform.position.x - 0.151f, transform.position.y ), new Vector2(transform.position.x + 0.151f , transform.position.y), deleteBullet);
		
		if (listGround_Trigger)
		{
			PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("GQEHD0I=")].Despawn(gameObject.transform);

		}
		
		Debug.DrawLine(new Vector2(transform.position.x - 0.151f, transform.position.y ),new Vector2(transform.position.x + 0.151f, transform.position.y), Color.green);
		
	}

	public void DestroyBulletEnemyWhenOut()
	{
		// Starts the coroutine named by the decoded string.
		StartCoroutine (EncryptManager.getInstance().decode("DQsbF0NcMDkABl98PBo="));
	}
	
	IEnumerator DestroyWhenOut()
	{
		yield return new WaitForSeconds (3.1f);
		PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("GQEHD0I=")].Despawn(gameObject.transform);
	}

}
