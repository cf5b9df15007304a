/*
 * Scene-wide hub reached through the lazy Instance singleton. It shows the level chosen from
 * GameContex, keeps the score, coin, life and time labels in sync with the static GameContex
 * counters, and runs the countdown that ends the level. It also handles pausing, the extra-life ad
 * popup and pooled score texts and debris. Start must run before the timer and labels are used.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class MainScene : MonoBehaviour
{
	public Transform cameraObj;
	public Transform postLeftCamera;
	public Transform postRightCamera;
	public UILabel textScore,textCoin,textLife,textTime,textUnityAds;
	public int numTime;
	public LayerMask mask_HeadTrigger,mask_DefaultMap,layerEnemy,layerPlayer;
	public bool readyHead=true;
	public GameObject popupPause,popupWin,popupUnityAds;
	public GameObject moveButton_Parent;
	public ETCButton btn_PlayerLeft,btn_PlayerRight,btn_PlayerJump,btn_PlayerDown,btn_PlayerShoot;
	public GameObject level1,level2,level3,level4,level5,level6,level7,level8,level9,level10,level11,levelFake;
	public int numCoinStartLV,numScoreStartLV;
	public bool isPlayerLeft,isPlayerRight,isPlayerJump,isPlayerShoot;
	public bool isStopClick=true;
	public bool isShowPopupUnityAds;
	public GameObject Ins_Obj_Parent,effectWinObj,effectAnItem,s1Up,textTopHideFake;
	private static MainScene _instance;
    public static MainScene Instance
    {
        get
        {
            if (_instance == null)
            {
                // Looked up on first access and cached. The value is null if no MainScene exists
                // in the scene.
                _instance = GameObject.FindObjectOfType<MainScene>();
            }
            return _instance;
        }
    }
	private int levelShow;
	
	void Start()
	{
		textLife.text = EncryptManager.getInstance().decode("MU4=")+GameContex.numLifes;
		// After the player takes the ad bonus and the scene reloads, the life label is overwritten
		// and a follow-up coroutine is started. The flag is then cleared so the bonus runs only
		// once.
		if (GameContex.isBonusThenClickUnityAds)
			{
				textLife.text = EncryptManager.getInstance().decode("MU5Y");
				StartCoroutine(EncryptManager.getInstance().decode("GgYHFHBXLSIBBVRnIQsGNl9aPRcpB0I="));
			}
		
		GameContex.isBonusThenClickUnityAds = false;
		numCoinStartLV = GameContex.numCoin;
		numScoreStartLV = GameContex.numScore;
		// Undoes any timeScale 0 left from a pause before the reload, so the scaled timers in this
		// scene can run.
		Time.timeScale = 1;
		isStopClick = false;
		// Adding zero only refreshes the labels from the stored totals.
		ChangeScore(0);
		ChangeCoin(0);
		StartCoroutine (EncryptManager.getInstance().decode("CgYJDVZWHQcFBg=="));
		SetLevel ();
	}
	
	void SetLevel ()
	{
		if (GameContex.isShooting)
		{
			btn_PlayerShoot.gameObject.SetActive (true);
		}
		if (GameContex.curLevel < 12)
		{
			levelShow = GameContex.curLevel;
		} else {
			// Levels 12 and up cycle through 4 to 11. For example 12 → (8 % 8) + 4 = 4, 19 → 11
			// and 20 → 4 again. A curLevel below 1 activates no level object.
			levelShow = (GameContex.curLevel-4)%8 + 4;
		}

		// A stored preference that matches the encoded value shows levelFake instead of the
		// numbered level.
		if (PlayerPrefs.GetString (EncryptManager.getInstance().decode("Pw8EFlRsDw8DBmFfKBcNEQ==")) == EncryptManager.getInstance().decode("eQ=="))
		{
			levelFake.SetActive(true);
			textTopHideFake.SetActive(false);
		} else 
			if (levelShow == 1)
		{
			level1.SetActive (true);
		} 
		else if (levelShow == 2)
		{
			level2.SetActive (true);
		}
		else if (levelShow == 3)
		{
			level3.SetActive (true);
		}
		else if (levelShow == 4)
		{
			level4.SetActive (true);
		}
		else if (levelShow == 5)
		{
			level5.SetActive (true);
		}
		else if (levelShow == 6)
		{
			level6.SetActive (true);
		}
		else if (levelShow == 7)
		{
			level7.SetActive (true);
		}
		else if (levelShow == 8)
		{
			level8.SetActive (true);
		}
		else if (levelShow == 9)
		{
			level9.SetActive (true);
		}
		else if (levelShow == 10)
		{
			level10.SetActive (true);
		}
		else if (levelShow == 11)
		{
			level11.SetActive (true);
		}
	}
	
	void Update()
	{
		// Escape opens the pause popup only while clicks are allowed. Unlike ButtonPause, it
		// leaves isStopClick unchanged.
		if (Input.GetKeyDown(KeyCode.Escape) && !isStopClick)
			{
				TCore.SoundManager.Pause();
				popupPause.SetActive (true);
				moveButton_Parent.SetActive (false);
				Time.timeScale = 0;
			}
		
	}
	
	public void ClosePopupUnityAds()
	{
		popupUnityAds.SetActive (false);
		// Grants a life and sets the flag that Start checks after the reload.
		GameContex.numLifes++;
		GameContex.isBonusThenClickUnityAds = true;
		Application.LoadLevel(EncryptManager.getInstance().decode("BA8BDQ=="));
	}
	
	IEnumerator ShowAddLifeThenUnityAds ()
	{
		yield return new WaitForSeconds (1.5f);
		textLife.text = EncryptManager.getInstance().decode("MU4=")+GameContex.numLifes;
		GameObject oneUp = (GameObject)Instantiate(s1Up, Vector3.zero, Quaternion.identity);
		oneUp.transform.parent = textLife.transform;
		oneUp.transform.localPosition = Vector3.zero;
		StartCoroutine (Destroy_hOneUp (oneUp));
	}
	
	public void InstanceTextScore (int numScoreAdd, Vector3 posIns)
        {
			// Spawns a pooled score text. It sets the rise limit 1.6 units above posIns and starts
			// the move before the text is placed at posIns, and then it adds the score.
			Transform ins = PoolManager.Pools[EncryptManager.getInstance().decode("GQEHD0I=")].Spawn (EncryptManager.getInstance().decode("HQsQF2JQJhwNIUNaKgU="), Vector3.zero, Quaternion.identity);
			ins.GetComponent<tk2dTextMesh>().text = EncryptManager.getInstance().decode(string.Empty)+numScoreAdd;
			Item_Coin_Controller item_ins = ins.GetComponent<Item_Coin_Controller>();
			item_ins.posY_ScoreTextMax = posIns.y + 1.6f;
			item_ins.TextScoreInsStartMove();
			ins.localPosition = posIns;
			ChangeScore (numScoreAdd);
        }
	
	public void ChangeScore (int scoreAdd)
	{
		
		GameContex.numScore += scoreAdd;
		// Picks one of five encoded prefixes by digit count (1 to 5). Six or more digits get
		// decode(string.Empty). A negative total falls into the first branch.
		if (GameContex.numScore < 10)
		{
			textScore.text = EncryptManager.getInstance().decode("eV5YUwE=")+GameContex.numScore;
		}else if (GameContex.numScore < 100)
		{
			textScore.text = EncryptManager.getInstance().decode("eV5YUw==")+GameContex.numScore;
		}
		else if (GameContex.numScore < 1000)
		{
			textScore.text = EncryptManager.getInstance().decode("eV5Y")+GameContex.numScore;
		} else if (GameContex.numScore < 10000)
		{
			textScore.text = EncryptManager.getInstance().decode("eV4=")+GameContex.numScore;
		}else if (GameContex.numScore < 100000)
		{
			textScore.text = EncryptManager.getInstance().decode("eQ==")+GameContex.numScore;
		}else {
			textScore.text = EncryptManager.getInstance().decode(string.Empty)+GameContex.numScore;
		}
	}
	
	public void ChangeCoin (int coinAdd)
	{
		GameContex.numCoin+=coinAdd;
		textCoin.text = EncryptManager.getInstance().decode(string.Empty)+GameContex.numCoin;
		if (GameContex.numCoin < 10)
		{
			textCoin.text = EncryptManager.getInstance().decode("MU5Y")+GameContex.numCoin;
		} else {
			textCoin.text = EncryptManager.getInstance().decode("MU4=")+GameContex.numCoin;
		}
		// Only a total of exactly 30 converts coins into a life and resets the count to 0. A jump
		// from 29 to 31 passes without the reward.
		if (GameContex.numCoin == 30)
		{
			TCore.SoundManager.Sound1Up();
			GameObject oneUp = (GameObject)Instantiate(s1Up, Vector3.zero, Quaternion.identity);
			oneUp.transform.parent = textCoin.transform;
			oneUp.transform.localPosition = Vector3.zero;
			StartCoroutine (Destroy_hOneUp (oneUp));
			GameContex.numCoin = 0;
			GameContex.numLifes ++;
			textCoin.text = EncryptManager.getInstance().decode("MU5Y")+GameContex.numCoin;
			textLife.text = EncryptManager.getInstance().decode("MU4=")+GameContex.numLifes;
		}
	}
	
	private IEnumerator Destroy_hOneUp (GameObject obj)
	{
		yield return new WaitForSeconds (2.1f);
		Destroy (obj);
	}
	
	
	private IEnumerator ChangeTime ()
	{
		// Starts at 200 ticks of scaled time, so the countdown stops while timeScale is 0. It only
		// decrements while clicks are allowed, but the label is still refreshed each second.
		numTime = 200;
		while (true)
		{
			yield return new WaitForSeconds (1f);
			if (!isStopClick)
				{
					numTime--;
				}
			textTime.text = EncryptManager.getInstance().decode(string.Empty)+numTime;
			if (numTime < 10)
			{
				textTime.color = Color.red;
				textTime.transform.localScale = new Vector3 (1.56f,1.56f);
			}
			// At 6 ticks left, with fewer than 2 lives, an ad is requested ahead of a possible
			// game over.
			if (numTime == 6 && GameContex.numLifes < 2)
			{
				SocialManager.Instance.RequestUnityAds ();
			}
			// Time over: a life is lost and the power-up flags are cleared. With no lives left,
			// the ad popup is offered up to 6 times. Otherwise all progress resets to level 1
			// before the scene loads. The break ends this timer.
			if (numTime <= 0)
			{
				isStopClick = true;
				GameContex.numLifes--;
				textLife.text = EncryptManager.getInstance().decode("MU4=")+GameContex.numLifes;
				GameContex.isSupperMario = false;
				GameContex.isShooting = false;
				btn_PlayerShoot.gameObject.SetActive (false);
				GameContex.isShield = false;
				if (GameContex.numLifes < 1)
				{
					if (isShowPopupUnityAds && GameContex.numShowUnityads < 6)
						{
							moveButton_Parent.SetActive (false);
							popupUnityAds.SetActive (true);
							GameContex.numShowUnityads++;
						} else 
						{
							GameContex.curLevel = 1;
							GameContex.numCoin = 0;
							GameContex.numScore = 0;
							GameContex.numLifes = 3;
							ShowAdmob.Instance.ShowBigBanner();
							Application.LoadLevel(EncryptManager.getInstance().decode("GwsJB0g="));
						}
				} else {
					ShowAdmob.Instance.ShowBigBanner();
					Application.LoadLevel(EncryptManager.getInstance().decode("GwsJB0g="));
				}
				break;
			}
		}
	}
	
	
	public void StartDespawnBrokenIns (Transform brokenDespawn)
	{
		StartCoroutine(DespawnBrokenIns(brokenDespawn));
	}
	
	/// <summary>
	/// Returns debris to the pool named by the encoded key 0.8 s after StartDespawnBrokenIns is
	/// called.
	/// </summary>
	private IEnumerator DespawnBrokenIns (Transform brokenDespawn)
	{
		yield return new WaitForSeconds (0.8f);
		PoolManager.Pools[EncryptManager.getInstance().decode("GQEHD0I=")].Despawn(brokenDespawn);
	}
	
}
