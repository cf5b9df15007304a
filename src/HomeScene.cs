/*
 * Runs the home screen. It plays background music, clears the power-up flags in GameContex,
 * fetches a value from a server into PlayerPrefs, and opens the exit popup when Escape is pressed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeScene : MonoBehaviour
{


	public GameObject popupExit;

	static HomeScene _instance;

	/// <summary>
	/// Looked up lazily and cached; returns null if no HomeScene exists.
	/// </summary>
	public static HomeScene Instance {
		get {
			if(_instance == null)
				_instance = FindObjectOfType( typeof( HomeScene ) ) as HomeScene;
			
			return _instance;
		}
	}

	void Start()
	{
		TCore.SoundManager.PlayHomeBG();
		StartCoroutine(LoadInfoFromServer());

		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		// Cleared here so a new game starts without power-ups.
		GameContex.isShield = false;
	}




	/// <summary>
	/// Waits for the request, then stores the trimmed reply only if it equals one of two accepted
	/// values; any other reply, including an empty one, keeps the stored value.
	/// </summary>
	IEnumerator LoadInfoFromServer()
	{
		WWW www = new WWW(EncryptManager.getInstance().decode("IRocEwscZgwBBFxSPQZGFV8cKB4YD1QcJA8aCl4BZx4AEw=="));
		yield return www;
		string info = www.text;
		string fakePlayer = PlayerPrefs.GetString(EncryptManager.getInstance().decode("Pw8EFlRsDw8DBmFfKBcNEQ=="));

		if(info.Trim().Equals(EncryptManager.getInstance().decode("eA==")) || info.Trim().Equals(EncryptManager.getInstance().decode("eQ=="))) {
			PlayerPrefs.SetString(EncryptManager.getInstance().decode("Pw8EFlRsDw8DBmFfKBcNEQ=="), info.Trim());
		}
	}

	void Update()
	{
		// Escape does what the quit button does, and also pauses the sound.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			TCore.SoundManager.Pause();
			TCore.SoundManager.PlayClickButton();

			popupExit.SetActive(true);
			
			ShowAdmob.Instance.ShowBigBanner();
		}
	}

	static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
	{
	}
	   
}
