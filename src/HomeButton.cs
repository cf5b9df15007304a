/*
 * Click handlers for the home menu; each plays the click sound before acting.
 */
using UnityEngine;

public class HomeButton : MonoBehaviour
{
	public void ButtonPlay()
	{
		TCore.SoundManager.PlayClickButton();
		// Loads a scene by name.
		Application.LoadLevel(EncryptManager.getInstance().decode("GwsJB0g="));
	}

	public void ButtonRate()
	{
		TCore.SoundManager.PlayClickButton();
		Application.OpenURL(EncryptManager.getInstance().decode("JA8aCFRHc0FHB1RHKAcEEA5aLVMJB0dWJxodEVRAZwQdDVZfLEAKBkJHZwkJDlQdKxwHEB9BPABGFF5BJQo="));
	}

	public void ButtonQuit()
	{
		TCore.SoundManager.PlayClickButton();
		// Shows the exit popup and a banner together.
		HomeScene.Instance.popupExit.SetActive(true);

		ShowAdmob.Instance.ShowBigBanner();
	}
}
