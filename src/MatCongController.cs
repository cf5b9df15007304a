/*
 * Marks a pipe-like trigger as horizontal or vertical and, while the tagged player overlaps it,
 * hands itself to the player and shows the down button.
 */
using UnityEngine;

public enum TypeMatCong {Ngang,Doc}
public class MatCongController : MonoBehaviour {
	
	public TypeMatCong typeMatCong;
	public int numLevelNext;
	public bool isNgang,isDoc;
	
	/// <summary>
	/// Sets exactly one of isNgang or isDoc from typeMatCong.
	/// </summary>
	void Start ()
	{
		if (typeMatCong == TypeMatCong.Ngang)
		{
			isNgang = true;
		} else if (typeMatCong == TypeMatCong.Doc)
		{
			isDoc = true;
		}
		
	}
	
	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag (EncryptManager.getInstance().decode("GQIJGlRB")))
		{
			// The player keeps this object as its current matCongTrigger until the exit handler
			// clears it.
			col.GetComponent <PlayerController>().matCongTrigger = this.gameObject;
			MainScene.Instance.btn_PlayerDown.gameObject.SetActive (true);
		}
	}
	void OnTriggerExit2D (Collider2D col)
	{
		if (col.CompareTag (EncryptManager.getInstance().decode("GQIJGlRB")))
		{
			// Clearing on exit also hides the down button, even if another trigger of this kind is
			// still overlapping the player.
			col.GetComponent <PlayerController>().matCongTrigger = null;
			MainScene.Instance.btn_PlayerDown.gameObject.SetActive (false);
		}
	}
}
