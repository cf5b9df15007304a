// Stand-in of NGUI, not that library: a label and a sprite keep what they show; there is no renderer.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
	public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}
