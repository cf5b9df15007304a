/*
 * Settings popup that flips two PlayerPrefs integer flags, one for sound and one for music, and
 * shows the matching sprite on the first child of each button. Start reads both flags so the
 * sprites match what is stored. Each toggle writes its flag, plays a click, redraws the sprite and
 * then calls PlayHomeBG. Any stored value other than 1, including the 0 returned for a key that
 * was never set, shows the second sprite.
 */
using UnityEngine;
using TCore;
public class PopupSetting : MonoBehaviour {
	public GameObject btn_sound;
	public GameObject btn_music;

	// Use this for initialization
	void Start () {
	
		if (PlayerPrefs.GetInt (EncryptManager.getInstance () .decode ("GgEdDVVlKAIdBg==")) == 1) {
			btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance () .decode ("KxpFEF5GJ0MHBVc=");
		
		} else {
			btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance () .decode ("KxpFEF5GJ0MHDQ==");
		
		}
		
		
		if (PlayerPrefs.GetInt (EncryptManager.getInstance () .decode ("BBsbClJlKAIdBg==")) == 1) {
			
			btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance () .decode ("KxpFDkRAIA1FDFdV");
		} else {
			btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance () .decode ("KxpFDkRAIA1FDF8=");
		}
	}
	
	

	public void MusicButton(){
		int haveSetting =PlayerPrefs.GetInt (EncryptManager.getInstance () .decode ("BBsbClJlKAIdBg=="));
		// The flag toggles between 1 and 2: a stored 1 becomes 2, while 2 or an unset key (read as
		// 0) becomes 1, so the first press on a fresh install sets it to 1.
		if (haveSetting == 1) {
			PlayerPrefs.SetInt (EncryptManager.getInstance () .decode ("BBsbClJlKAIdBg=="), 2);
		} else {
			PlayerPrefs.SetInt (EncryptManager.getInstance () .decode ("BBsbClJlKAIdBg=="), 1);
			
		}
		
		TCore.SoundManager.PlayClickButton ();
		// The flag is read back instead of reusing haveSetting, so the sprite reflects the value
		// just written.
		if (PlayerPrefs.GetInt (EncryptManager.getInstance () .decode ("BBsbClJlKAIdBg==")) == 1) {
			btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance () .decode ("KxpFDkRAIA1FDFdV");
		} else {
			btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance () .decode ("KxpFDkRAIA1FDF8=");
		}
		
		TCore.SoundManager.PlayHomeBG ();
	
	}

	public void SoundButton(){
		int haveSetting = PlayerPrefs.GetInt (EncryptManager.getInstance () .decode ("GgEdDVVlKAIdBg=="));
		if (haveSetting == 1) {
			PlayerPrefs.SetInt (EncryptManager.getInstance () .decode ("GgEdDVVlKAIdBg=="), 2);
		} else {
			PlayerPrefs.SetInt (EncryptManager.getInstance () .decode ("GgEdDVVlKAIdBg=="), 1);
			
		}
		
		TCore.SoundManager.PlayClickButton ();
		if (PlayerPrefs.GetInt (EncryptManager.getInstance () .decode ("GgEdDVVlKAIdBg==")) == 1) {
			btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance () .decode ("KxpFEF5GJ0MHBVc=");
		} else {
			btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance () .decode ("KxpFEF5GJ0MHDQ==");
		}
		
		TCore.SoundManager.PlayHomeBG ();

		// haveSetting still holds the value read before the toggle, so this log shows the previous
		// setting, not the new one.
		Debug.Log (EncryptManager.getInstance () .decode ("IAAcMF5GJwpI") + haveSetting);
	}
	
	public void BackButton(){
		TCore.SoundManager.PlayClickButton ();
		gameObject.SetActive(false);
	}

	
	public void MoreGameButton(){

	}

	public void ButtonInvFB(){
		TCore.SoundManager.PlayClickButton ();
	}


}
