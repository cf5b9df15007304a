/*
 * Raises an item 0.51 units above where it started, then stops.
 */
using UnityEngine;
using System.Collections;

public class Item_Controller : MonoBehaviour
{
	float posY_Idle;

	void Start()
	{
		// The target is fixed at Start from the spawn position.
		posY_Idle = transform.localPosition.y + 0.51f;
		StartCoroutine(EncryptManager.getInstance().decode("Bw8FPHxcPws9Ew=="));
	}

	void Update()
	{

	}

	IEnumerator Nam_MoveUp()
	{
		float posAdd = 0.005f;

		while(true) {
			yield return new WaitForSeconds(0.005f);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + posAdd, 0);
			// The loop stops once the target is reached, so the item holds that height.
			if(transform.localPosition.y >= posY_Idle) {
				break;
			}
		}
	}
}
