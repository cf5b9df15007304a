/*
 * Button handlers for the scene: one reloads the scene named by an encoded string, and one opens
 * the pause popup and freezes time.
 */
using UnityEngine;

public class MainButton : MonoBehaviour {
	

	public void Btn_Reset (tk2dButton button_) {
		
		TCore.SoundManager.PlayClickButton();
		
		Application.LoadLevel (EncryptManager.getInstance().decode("BA8BDQ=="));
	}
	
	
	public void ButtonPause ()
	{
		TCore.SoundManager.Pause();
		// Pauses only while clicks are allowed. Setting isStopClick blocks a second pause, and
		// timeScale 0 also stalls scaled WaitForSeconds coroutines, including the level timer.
		if (!MainScene.Instance.isStopClick)
		{
			MainScene.Instance.popupPause.SetActive (true);
			MainScene.Instance.moveButton_Parent.SetActive (false);
			MainScene.Instance.isStopClick = true;
			Time.timeScale = 0;
		}
	}
}
