using UnityEngine;
using System.Collections;

public class CotCoControler : MonoBehaviour {

	bool startMove;
	bool triggerGround;

	public LayerMask layerGround;

	void Update () 
	{

		if(startMove)
		{

			RaycastHit2D listTrigger = Physics2D.Linecast(new Vector2(transform.position.x - 0.151f, transform.position.y - 0.151f ), new Vector2(transform.position.x + 0.151f , transform.position.y - 0.151f), layerGround);
			
			if (listTrigger)
			{
				triggerGround = true;
				startMove = false;
			}
			
			Debug.DrawLine(new Vector2(transform.position.x - 0.151f, transform.position.y - 0.151f),new Vector2(transform.position.x + 0.151f, transform.position.y - 0.151f), Color.green);

		}

	}

	public void LaCo_MoveDown()
	{
		startMove = true;
		StartCoroutine (EncryptManager.getInstance().decode("BAEeBnVcPgA="));
	}

	IEnumerator MoveDown()
	{

		// Each step lowers the local y by 0.01 and forces z to 0. The 0.005 second wait usually
		// resumes once per frame. The loop ends on the first step that finds triggerGround set.
		float posAdd = 0.01f;
	
		while(true)
		{
			yield return new WaitForSeconds(0.005f);

			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y - posAdd, 0);

			if(triggerGround)
			{
				break;
			}

		}

	}

}
