using UnityEngine;

/// <summary>
/// Win popup: Start clears the shield flag, plays a sound and sets MainScene.isStopClick to block
/// input. Each button plays a click, loads a scene and then asks ShowAdmob to show its
/// interstitial.
/// </summary>
public class PopupWin : MonoBehaviour {

	public GameObject btn_Next;
	public GameObject lLevelMax;
	public GameObject effectWin;
	// Use this for initialization

	void Start () {

		GameContex.isShield = false;
		TCore.SoundManager.KeoCo ();
		MainScene.Instance.isStopClick = true;
		
	}


	public void ButtonNext(){
		TCore.SoundManager.PlayClickButton ();
		// Advances by copying nextLevel into curLevel; nextLevel itself is not updated here.
		GameContex.curLevel = GameContex.nextLevel;
		Application.LoadLevel(EncryptManager.getInstance () .decode ("BA8BDQ=="));
			ShowAdmob.Instance.ShowBigBanner ();
	}
	
	public void ButtonRestart(){
		TCore.SoundManager.PlayClickButton ();
		Application.LoadLevel(EncryptManager.getInstance () .decode ("BA8BDQ=="));
			ShowAdmob.Instance.ShowBigBanner ();
	}
	
	public void ButtonHome(){
		TCore.SoundManager.PlayClickButton ();
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;
		Application.LoadLevel(EncryptManager.getInstance () .decode ("GwsJB0g="));
			ShowAdmob.Instance.ShowBigBanner ();
	}
}
