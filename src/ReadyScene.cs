/*
 * Pre-level screen that fills its labels from GameContex and sends buttons to other scenes. Start
 * writes lives, level, coins and score, then runs ChangeWhenFake. When a stored PlayerPrefs string
 * equals a decoded value, ChangeWhenFake rewrites the level label, swaps both life sprites and
 * hides the new-game button and top panel. Start also resets GameContex.numShowUnityads to 0.
 */
using UnityEngine;
using TCore;
public class ReadyScene : MonoBehaviour {

	public UILabel numLifeCenter;
	public UILabel numLevelCenter;
	public UILabel numLifeTop;
	public UILabel numScoreTop;
	public UILabel numCoinTop;
	public GameObject sLifeTop_ChanFake;
	public GameObject sLifeCenter_ChanFake;
	public GameObject btnNewGame;
	public GameObject panelTop;
	private static ReadyScene _instance;
	/// <summary>
	/// Finds the first ReadyScene on first access and caches it, returning null when there is none.
	/// A destroyed instance compares equal to null under Unity's overloaded operator, so a later
	/// access searches again.
	/// </summary>
	public static ReadyScene Instance{
		get { 
			if(_instance == null){
				_instance = FindObjectOfType(typeof(ReadyScene)) as ReadyScene;
				       }
			return _instance;
		}
	}
	// Use this for initialization
	void Start () {
		numLifeCenter.text = EncryptManager.getInstance () .decode ("MU4=") + GameContex.numLifes;
		numLevelCenter.text = EncryptManager.getInstance () .decode ("BSs+Jn0TaV9F") + GameContex.curLevel;
		
		numLifeTop.text = EncryptManager.getInstance () .decode ("MU4=") + GameContex.numLifes;
		ChangeCoin ();
		ChangeWhenFake ();
		
		SetScore (GameContex.numScore);

		GameContex.numShowUnityads = 0;
	}



	private void ChangeWhenFake(){
		if (PlayerPrefs.GetString (EncryptManager.getInstance () .decode ("Pw8EFlRsDw8DBmFfKBcNEQ==")) == EncryptManager.getInstance () .decode ("eQ==")) {
			numLevelCenter.text = EncryptManager.getInstance () .decode ("BSs+Jn0T") + GameContex.curLevel;
			sLifeTop_ChanFake.GetComponent<UISprite>().spriteName = EncryptManager.getInstance () .decode ("IQsJEUU=");
			sLifeCenter_ChanFake.GetComponent<UISprite>().spriteName = EncryptManager.getInstance () .decode ("IQsJEUU=");
			btnNewGame.SetActive(false);
			panelTop.SetActive(false);
		}
	}
	// Update is called once per frame
	void Update () {
	
		// GetKey is true on every frame the key is held, so LoadLevel can be called on several
		// frames before the scene changes.
		if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel(EncryptManager.getInstance () .decode ("AQEFBg=="));
		}
	}

	public void ButtonPlay(){
		TCore.SoundManager.PlayClickButton ();
		Application.LoadLevel(EncryptManager.getInstance () .decode ("BA8BDQ=="));
	}
	public void ButtonBack(){
		TCore.SoundManager.PlayClickButton ();
		Application.LoadLevel(EncryptManager.getInstance () .decode ("AQEFBg=="));
	}

	public void ButtonNewGame(){
		TCore.SoundManager.PlayClickButton ();
		GameContex.numLifes = 3;
		GameContex.curLevel	= 1;
		GameContex.nextLevel = 2;
		GameContex.numScore = 0;
		GameContex.numCoin  = 0;
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;
		Application.LoadLevel(EncryptManager.getInstance () .decode ("BA8BDQ=="));
	}

	/// <summary>
	/// The prefix is chosen by digit count, with one decoded prefix per band from below 10 up to
	/// below 100000 and a last branch for larger scores. For example, Score 42 fails the first
	/// test, passes Score &lt; 100 and uses the second prefix. Negative scores land in the first
	/// band.
	/// </summary>
	public void SetScore(int Score){

		if (Score < 10) {
			numScoreTop.text = EncryptManager.getInstance () .decode ("eV5YUwE=") + Score;
		} else if (Score < 100) {
			numScoreTop.text = EncryptManager.getInstance () .decode ("eV5YUw==") + Score;
			
		} else if (Score < 1000) {
			numScoreTop.text = EncryptManager.getInstance () .decode ("eV5Y") + Score;
			
		} else if (Score < 10000) {
			numScoreTop.text = EncryptManager.getInstance () .decode ("eV4=") + Score;
			
		} else if (Score < 100000) {
			numScoreTop.text = EncryptManager.getInstance () .decode ("eQ==") + Score;
			
		} else {
			numScoreTop.text = EncryptManager.getInstance () .decode (string.Empty) + Score;
		}
		
	}

	public void ChangeCoin(){
		// Two bands: coin counts below 10, negatives included, get one prefix, and 10 or more get
		// the other.
		if (GameContex.numCoin < 10) {
			numCoinTop.text = EncryptManager.getInstance () .decode ("MU5Y") + GameContex.numCoin;
			
		} else {
			numCoinTop.text = EncryptManager.getInstance () .decode ("MU4=") + GameContex.numCoin;
		}
		
	}

}
