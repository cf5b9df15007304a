// Stand-in of 2D Toolkit, not that library: sprites, text meshes and animators keep what they
// are told to show; there is no renderer.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public string spriteName;
	public int SortingOrder;

	public void SetSprite(string name)
	{
		spriteName = name;
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
	public int SortingOrder;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string clipName;

	public void Play(string name)
	{
		clipName = name;
	}
}

public class tk2dButton : MonoBehaviour
{
}
