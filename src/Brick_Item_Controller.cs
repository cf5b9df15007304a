/*
 * Handles a hit on this brick from below. Depending on typeBrickCoin and GameContex.isSupperMario,
 * it pays out coins and score, spawns a power-up prefab, or only plays a sound, and it starts
 * coroutines whose names come from EncryptManager.decode. Awake caches the transform. Start
 * records the resting height and a peak 0.12 above it; every spawn helper places its object at the
 * brick's x plus its parent's x, at that peak height. numCoinInBrick is shared by TriggerHead and
 * InstanceTextScore. het_item, when true, makes TriggerHead ignore hits.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The kinds of brick; TriggerHead has one branch for each of the five values.
/// </summary>
public enum TypeBrickCoin {brick,brick_hoicham_coin,brick_nam,brick_hoa,brick_sao}

public class Brick_Item_Controller : MonoBehaviour {

	public TypeBrickCoin typeBrickCoin;

	/// <summary>
	/// Coins left in the brick. The coin branches lower it by one per hit, and a hit made while it
	/// is exactly 1 also swaps the sprite to brick_hoicham_zero.
	/// </summary>
	public int numCoinInBrick; 

	float posY_BrickStart;
	/// <summary>
	/// Set in Start as posY_BrickStart + 0.12. It is the bump peak and the y at which coins, score
	/// text, items and fragments appear.
	/// </summary>
	float posY_BrickMax;

	Transform trans_Brick_Cache;

	public GameObject brickSmartObj;   
	public GameObject coinInBrickObj;
	public GameObject nam_PhongtoObj;
	public GameObject sao_Obj;
	public GameObject hoa_Obj;

	public GameObject textScoreAdd;
	/// <summary>
	/// Sprite name given to the brick once it has been emptied of its coins or item.
	/// </summary>
	public string brick_hoicham_zero;

	int numScoreAdd;

	/// <summary>
	/// Checked first in TriggerHead; while true, hits do nothing. LockBrick sets it 0.18 seconds
	/// after that coroutine starts.
	/// </summary>
	public bool het_item;
	public bool het_readyKid;

	public GameObject enemyOnBrick;
	public GameObject namOnBrick;

	/// <summary>
	/// Picks the fragment prefab in DeleteBrick. Only the values 1, 2 and 3 have a branch there.
	/// </summary>
	public int typeLevel_ColorBrick;  // 1 - 2 - 3

	void Awake () 
	{
		het_item = false;

		trans_Brick_Cache = gameObject.transform;
	}

	void Start ()
	{
		// Runs after Awake has cached the transform. For example, a resting local y of 2.0 gives
		// posY_BrickMax 2.12.
		posY_BrickStart = trans_Brick_Cache.localPosition.y;
		posY_BrickMax = posY_BrickStart + 0.12f;
	}
		
	public void TriggerHead()
	{

		if(!het_item)
		{
		if(typeBrickCoin == TypeBrickCoin.brick)
		{
			if(GameContex.isSupperMario)
			{
				// A super player with coins left collects one coin. With none left, the player
				// gets 50 points, the break sound and two coroutines.
				if(numCoinInBrick > 0)
				{
					TCore.SoundManager.Coin();

					InstanceCoin();
					// This runs before the count is lowered, so it still sees the old count. For
					// example, with numCoinInBrick 1 it awards 200, the sprite swaps, and the
					// count then drops to 0.
					InstanceTextScore();
					StartCoroutine (EncryptManager.getInstance().decode("CxwBAFp+JhgN"));

					if(numCoinInBrick == 1)
					{
						gameObject.GetComponent<tk2dSprite>().SetSprite(brick_hoicham_zero);
						StartCoroutine (EncryptManager.getInstance().decode("BQELCHNBIA0D"));
					}

					numCoinInBrick = numCoinInBrick - 1; 
				}
				else
				{
                    InstanceTextScore();
                    

                    TCore.SoundManager.Brick_Break();
					StartCoroutine (EncryptManager.getInstance().decode("CxwBAFp+JhgN"));
					StartCoroutine (EncryptManager.getInstance().decode("DQsEBkVWCxwBAFo="));
				}
			}
			else
			{
				// A player who is not super only gets a sound and one coroutine; the brick keeps
				// its type and its coins.
				TCore.SoundManager.Not_Trigger_Brick();
				StartCoroutine(EncryptManager.getInstance().decode("CxwBAFp+JhgN"));
			}
		}
		// BRICK HOI CHAM - COIN  --->
		else if(typeBrickCoin == TypeBrickCoin.brick_hoicham_coin)
		{
			// No isSupperMario check here. Score is 200 while the count is above zero and 50
			// otherwise.
			InstanceCoin();
			InstanceTextScore();
			StartCoroutine (EncryptManager.getInstance().decode("CxwBAFp+JhgN"));

            TCore.SoundManager.Coin();
            
            if(numCoinInBrick == 1)
			{
				gameObject.GetComponent<tk2dSprite>().SetSprite(brick_hoicham_zero);
				StartCoroutine(EncryptManager.getInstance().decode("BQELCHNBIA0D"));
			}

			numCoinInBrick = numCoinInBrick - 1; 
		}
		// BRICK NAM
		else if(typeBrickCoin == TypeBrickCoin.brick_nam)
		{
			// This branch ignores the player state and always spawns nam_PhongtoObj.
			TCore.SoundManager.ItemShow();
			Instance_Nam_Phongto();
			StartCoroutine (EncryptManager.getInstance().decode("CxwBAFp+JhgN"));

			gameObject.GetComponent<tk2dSprite>().SetSprite(brick_hoicham_zero);
			StartCoroutine(EncryptManager.getInstance().decode("BQELCHNBIA0D"));
		}
		// BRICK HOA
		else if(typeBrickCoin == TypeBrickCoin.brick_hoa)
		{
            TCore.SoundManager.ItemShow();

			// A super player gets hoa_Obj; any other player gets nam_PhongtoObj instead. Either
			// way the brick is emptied.
			if(GameContex.isSupperMario)
			{
				Instance_Hoa();
				StartCoroutine (EncryptManager.getInstance().decode("CxwBAFp+JhgN"));

				gameObject.GetComponent<tk2dSprite>().SetSprite(brick_hoicham_zero);
				StartCoroutine(EncryptManager.getInstance().decode("BQELCHNBIA0D"));
			}
			else
			{
				Instance_Nam_Phongto();
				StartCoroutine (EncryptManager.getInstance().decode("CxwBAFp+JhgN"));

				gameObject.GetComponent<tk2dSprite>().SetSprite(brick_hoicham_zero);
				StartCoroutine(EncryptManager.getInstance().decode("BQELCHNBIA0D"));
			}
		}
		// BRICK SAO
		else if(typeBrickCoin == TypeBrickCoin.brick_sao)
		{
            TCore.SoundManager.ItemShow();

            Instance_Sao();
			StartCoroutine (EncryptManager.getInstance().decode("CxwBAFp+JhgN"));

			gameObject.GetComponent<tk2dSprite>().SetSprite(brick_hoicham_zero);
			StartCoroutine(EncryptManager.getInstance().decode("BQELCHNBIA0D"));

		}

		}

	}

	IEnumerator LockBrick()
	{
		yield return new WaitForSeconds(0.18f);
		het_item = true;
	}


	/// <summary>
	/// Bump animation. Each step adds posAdd to the local y and forces z to 0. At the peak, posAdd
	/// becomes -0.036. The loop ends only while moving down, when y is back at or below the start,
	/// and it then snaps y to the start. Example with start 0: the brick rises by 0.02 until it
	/// reaches 0.12, then falls to 0.084, 0.048, 0.012 and -0.024, which is snapped to 0.
	/// </summary>
	IEnumerator BrickMove()
	{

		float posAdd = 0.02f;


		while (true)
		{

			// WaitForSeconds resumes on the first frame after the time has passed, so a 0.01
			// second wait is usually one step per frame.
			yield return new WaitForSeconds(0.01f);

			// run animation
			trans_Brick_Cache.localPosition = new Vector3 (trans_Brick_Cache.localPosition.x, trans_Brick_Cache.localPosition.y + posAdd, 0);

			if(trans_Brick_Cache.localPosition.y >= posY_BrickMax)
			{
				posAdd = -0.036f;
			}

			if(trans_Brick_Cache.localPosition.y <= posY_BrickStart && posAdd < 0)
			{
				trans_Brick_Cache.localPosition = new Vector3 (trans_Brick_Cache.localPosition.x, posY_BrickStart, 0);
				break;
			}

		}
	
	}
	

	/// <summary>
	/// Takes a coin from the pool, sets its peak 1.6 above the brick's local y, and starts its move
	/// before placing it. It also adds one coin to MainScene.
	/// </summary>
	void InstanceCoin()
	{
		Transform ins = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("GQEHD0I=")].Spawn (EncryptManager.getInstance().decode("CgEBDQ=="), Vector3.zero, Quaternion.identity);
		Item_Coin_Controller item_ins = ins.GetComponent<Item_Coin_Controller> ();

		item_ins.posY_CoinMax = transform.localPosition.y + 1.6f;
		item_ins.CoinInsStartMove ();

		// The x adds the brick's local x to its parent's local x, so the brick must have a parent.
		ins.localPosition = new Vector3 (trans_Brick_Cache.localPosition.x + trans_Brick_Cache.parent.transform.localPosition.x, posY_BrickMax, 0);

		MainScene.Instance.ChangeCoin( 1 );
	}

	void Instance_Nam_Phongto()
	{
		GameObject ins_Nam = (GameObject)Instantiate(nam_PhongtoObj , Vector3.zero , Quaternion.identity);
		Transform transIns = ins_Nam.transform;
		transIns.localPosition = new Vector3 (trans_Brick_Cache.localPosition.x + trans_Brick_Cache.parent.transform.localPosition.x, posY_BrickMax, 0);
		// The item is positioned first and then parented under Ins_Obj_Parent. Assigning
		// Transform.parent keeps the world position.
		transIns.parent = MainScene.Instance.Ins_Obj_Parent.transform;
	}

	void Instance_Hoa()
	{
		GameObject ins_Hoa = (GameObject)Instantiate(hoa_Obj , Vector3.zero , Quaternion.identity);
		Transform transIns = ins_Hoa.transform;
		transIns.localPosition = new Vector3 (trans_Brick_Cache.localPosition.x + trans_Brick_Cache.parent.transform.localPosition.x, posY_BrickMax, 0);
		transIns.parent = MainScene.Instance.Ins_Obj_Parent.transform;	
	}
	void Instance_Sao()
	{
		GameObject ins_Sao = (GameObject)Instantiate(sao_Obj , Vector3.zero , Quaternion.identity);
		Transform transIns = ins_Sao.transform;
		transIns.localPosition = new Vector3 (trans_Brick_Cache.localPosition.x + trans_Brick_Cache.parent.transform.localPosition.x, posY_BrickMax, 0);
		transIns.parent = MainScene.Instance.Ins_Obj_Parent.transform;		
	}

	/// <summary>
	/// Awards 200 points while numCoinInBrick is above zero and 50 otherwise. It then spawns a
	/// pooled text object that rises to 1.2 above the brick and shows the awarded number.
	/// </summary>
	void InstanceTextScore()
	{
		if( numCoinInBrick > 0)
			numScoreAdd = 200;
		else
			numScoreAdd = 50;

		MainScene.Instance.ChangeScore( numScoreAdd);

		Transform ins = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("GQEHD0I=")].Spawn (EncryptManager.getInstance().decode("HQsQF2JQJhwNIUNaKgU="), Vector3.zero, Quaternion.identity);
		Item_Coin_Controller item_ins = ins.GetComponent<Item_Coin_Controller> ();

		item_ins.posY_ScoreTextMax = transform.localPosition.y + 1.2f;
		item_ins.TextScoreInsStartMove ();
		// The text is the decoded string followed by numScoreAdd.
		ins.gameObject.GetComponent<tk2dTextMesh> ().text = EncryptManager.getInstance ().decode ("") + numScoreAdd;

		ins.localPosition = new Vector3 (trans_Brick_Cache.localPosition.x + trans_Brick_Cache.parent.transform.localPosition.x, posY_BrickMax, 0);
	}

	/// <summary>
	/// Reused by each loop pass in DeleteBrick. Each fragment is handed to MainScene before the
	/// next spawn overwrites this field.
	/// </summary>
	Transform brickBrokenIns;

	/// <summary>
	/// After 0.038 seconds, spawns five fragments (i runs 1 to 5) in the colour chosen by
	/// typeLevel_ColorBrick, launches each one, and finally deactivates the brick.
	/// </summary>
	IEnumerator DeleteBrick() 
	{
		yield return new WaitForSeconds (0.038f);

		for(int i = 1 ; i < 6 ; i++)
		{
			if(typeLevel_ColorBrick == 1)
			{
				brickBrokenIns = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("GQEHD0I=")].Spawn (EncryptManager.getInstance().decode("KxwHCFRdFgwaClJYOg=="), Vector3.zero, Quaternion.identity);
			}
			else if(typeLevel_ColorBrick == 2)
			{
				brickBrokenIns = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("GQEHD0I=")].Spawn (EncryptManager.getInstance().decode("KxwHCFRdFgwaClJYOjEEFQM="), Vector3.zero, Quaternion.identity);
			}
			else if(typeLevel_ColorBrick == 3)
			{
				brickBrokenIns = PathologicalGames.PoolManager.Pools[EncryptManager.getInstance().decode("GQEHD0I=")].Spawn (EncryptManager.getInstance().decode("KxwHCFRdFgwaClJYOjEEFQI="), Vector3.zero, Quaternion.identity);
			}

			brickBrokenIns.localPosition = new Vector3 (trans_Brick_Cache.localPosition.x + trans_Brick_Cache.parent.transform.localPosition.x, posY_BrickMax, 0);

			brickBrokenIns.GetComponent<Rigidbody2D>().AddForce(new Vector2( 2f , 5f));
			// The integer overload of Random.Range excludes its maximum. The x speed is therefore
			// -1 or 0, and the y speed is 2, 3 or 4.
			brickBrokenIns.GetComponent<Rigidbody2D>().velocity = new Vector2 (Random.Range(-1,1), Random.Range (2, 5));
			brickBrokenIns.GetComponent<Rigidbody2D>().AddTorque(28f);


			// MainScene takes over returning the fragment to the pool.
			MainScene.Instance.StartDespawnBrokenIns(brickBrokenIns);
		}
		
		gameObject.SetActive(false);
	}

}
