/*
 * Pause popup handlers that either resume play or reset shared GameContex state and load another
 * scene. Start writes the current level number after a decoded prefix into the label. ButtonResume
 * undoes the pause: it clears MainScene's click block, shows the move buttons, hides the popup and
 * sets Time.timeScale back to 1.
 */
using UnityEngine;

public class PopupPause : MonoBehaviour {
	public UILabel lNumLevels;


	void Start(){
		lNumLevels.text = EncryptManager.getInstance () .decode ("BSs+Jn0T") + GameContex.curLevel;


	}

	public void ButtonResume(){
		MainScene.Instance.isStopClick = false;
		MainScene.Instance.moveButton_Parent.SetActive (true);
		TCore.SoundManager.PlayClickButton();
		gameObject.SetActive(false);
		Time.timeScale = 1;
	}

	public void ButtonRestart(){
		TCore.SoundManager.PlayClickButton();
		// Coin and score roll back to the values MainScene recorded when the level began, so
		// anything earned during this attempt is discarded; lives and level stay as they are.
		GameContex.numCoin = MainScene.Instance.numCoinStartLV;
		GameContex.numScore= MainScene.Instance.numScoreStartLV;
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;
		Application.LoadLevel(EncryptManager.getInstance ().decode ("BA8BDQ=="));
	}

	public void ButtonNewGame(){
		TCore.SoundManager.PlayClickButton();
		GameContex.numLifes = 3;
		GameContex.curLevel	= 1;
		GameContex.nextLevel = 2;
		GameContex.numScore = 0;
		GameContex.numCoin  = 0;
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;
		Application.LoadLevel(EncryptManager.getInstance ().decode ("BA8BDQ=="));
	}

	public void ButtonHome(){
		TCore.SoundManager.PlayClickButton();
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;
		Application.LoadLevel(EncryptManager.getInstance ().decode ("GwsJB0g="));
	}
}
