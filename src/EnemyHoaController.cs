/*
 * Moves an enemy up and down between its starting height and 1.011 units above it, with pauses
 * between moves and a random first delay. Each vertical coroutine ends by starting the next one by
 * name. A tagged trigger or EnemyHoa_Die deactivates the enemy.
 */
using UnityEngine;
using System.Collections;

public class EnemyHoaController : MonoBehaviour 
{
	float posDown;
	float posUp;
	
	bool isStopRun;

	public int numRandomRunMax = 16;

	void Start () 
	{
		posDown = transform.localPosition.y;
		// Fixed at Start, so both bounds are relative to the placed position.
		posUp = posDown + 1.011f;
		// Int Range excludes the top, so numRandomRun runs 0.1 to 1.5 with the default 16; only draws
		// of 10 or less (10 of 15) make this enemy move at all.
		float numRandomRun = Random.Range(1, numRandomRunMax) / 10f;

		// A first delay of 0.1 to 3.5 s, so enemies placed together move out of step.
		float timestart = Random.Range(1, 36) / 10f;

		if(numRandomRun <= 1) {
			StartCoroutine(Start_MoveUp_First(timestart));
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{

		if(col.CompareTag(EncryptManager.getInstance().decode("DQsbF0NcMCEdFw=="))) {
			gameObject.SetActive(false);
		}
	}

	IEnumerator Start_MoveUp_First(float time)
	{
		yield return new WaitForSeconds(time);
		StartCoroutine(EncryptManager.getInstance().decode("DAANDkhsBAEeBmRD"));
	}

	IEnumerator Start_MoveUp()
	{
		yield return new WaitForSeconds(2.68f);
		StartCoroutine(EncryptManager.getInstance().decode("DAANDkhsBAEeBmRD"));
	}

	IEnumerator Enemy_MoveUp()
	{
		// Moves 0.008 per tick, so the 1.011 rise takes about 127 ticks.
		float posAdd = 0.008f;

		while(true) {
			yield return new WaitForSeconds(0.01f);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + posAdd, 0);
			// Ending at the bound means only one direction runs at a time.
			if(transform.localPosition.y >= posUp) {
				StartCoroutine(EncryptManager.getInstance().decode("GhoJEUVsBAEeBnVcPgA="));
				break;
			}
		}
	}

	IEnumerator Start_MoveDown()
	{
		yield return new WaitForSeconds(2.0f);
		StartCoroutine(EncryptManager.getInstance().decode("DAANDkhsBAEeBnVcPgA="));
	}

	IEnumerator Enemy_MoveDown()
	{
		float posAdd = 0.008f;

		while(true) {
			yield return new WaitForSeconds(0.01f);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - posAdd, 0);

			if(transform.localPosition.y <= posDown) {
				StartCoroutine(EncryptManager.getInstance().decode("GhoJEUVsBAEeBmRD"));
				break;
			}
		}
	}

	public void EnemyHoa_Die()
	{
		// Awards 300 points before deactivating.
		MainScene.Instance.InstanceTextScore(300, transform.position);
		gameObject.SetActive(false);
	}


}
