/*
 * Animates pooled coin and score-text popups. Each rises to a set height, then falls a short way,
 * resets its sorting order and goes back to the pool. A separate coroutine raises the sorting
 * order after 0.06 s so the popup draws on top while it moves.
 */
using UnityEngine;
using System.Collections;

public enum TypeItem {Item,text}

public class Item_Coin_Controller : MonoBehaviour
{
	public TypeItem typeItem;

	public float posY_CoinMax;
	public float posY_ScoreTextMax;

	Transform gameObj_trans;

	void Start()
	{
		gameObj_trans = gameObject.transform;
	}

	public void CoinInsStartMove()
	{
		StartCoroutine(EncryptManager.getInstance().decode("CgEBDXhdOiMHFVQ="));
	}

	public void TextScoreInsStartMove()
	{
		StartCoroutine(EncryptManager.getInstance().decode("HQsQF2JQJhwNKl9ABAEeBg=="));
	}

	IEnumerator TextScoreInsMove()
	{
		// Rises 0.038 per tick to posY_ScoreTextMax, then falls 0.01 per tick; the 0.056 drop
		// takes about 6 ticks.
		float posAdd = 0.038f;

		StartCoroutine(EncryptManager.getInstance().decode("CgYJDVZWBhwMBkN/KBcNEQ=="));
		while(true) {
			yield return new WaitForSeconds(0.01f);
			gameObj_trans.localPosition = new Vector3(gameObj_trans.localPosition.x, gameObj_trans.localPosition.y + posAdd, 0);

			if(gameObj_trans.localPosition.y >= posY_ScoreTextMax) {
				posAdd = -0.01f;
			}

			// The posAdd < 0 check stops a popup that starts below the threshold from despawning
			// on its way up.
			if(gameObj_trans.localPosition.y <= posY_ScoreTextMax - 0.056f && posAdd < 0) {
				gameObject.GetComponent<tk2dTextMesh>().SortingOrder = 1;
				PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("GQEHD0I=")].Despawn(gameObject.transform);
				break;
			}
		}
	}

	IEnumerator CoinInsMove()
	{
		// Coins rise 0.08 and fall 0.068 per tick; the 0.66 drop takes about 10 ticks.
		float posAdd = 0.08f;

		StartCoroutine(EncryptManager.getInstance().decode("CgYJDVZWBhwMBkN/KBcNEQ=="));
		while(true) {
			yield return new WaitForSeconds(0.01f);
			gameObj_trans.localPosition = new Vector3(gameObj_trans.localPosition.x, gameObj_trans.localPosition.y + posAdd, 0);
			if(gameObj_trans.localPosition.y >= posY_CoinMax) {
				posAdd = -0.068f;
			}

			if(gameObj_trans.localPosition.y <= posY_CoinMax - 0.66f && posAdd < 0) {
				// Resetting the order before despawning means a reused instance starts low until
				// ChangeOrderLayer raises it.
				gameObject.GetComponent<tk2dSprite>().SortingOrder = 2;
				PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("GQEHD0I=")].Despawn(gameObject.transform);
				break;
			}
		}
	}

	IEnumerator ChangeOrderLayer()
	{
		yield return new WaitForSeconds(0.06f);
		if(typeItem == TypeItem.Item) {
			gameObject.GetComponent<tk2dSprite>().SortingOrder = 5;
		} else if(typeItem == TypeItem.text) {
			gameObject.GetComponent<tk2dTextMesh>().SortingOrder = 5;
		}
	}
}
