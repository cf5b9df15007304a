// Stand-in of Easy Touch Controls' button, not that library: the host presses and releases it.
using UnityEngine;
using UnityEngine.Events;

public class ETCButton : MonoBehaviour
{
	public UnityEvent onDown = new UnityEvent();
	public UnityEvent onUp = new UnityEvent();
	public UnityEvent onPressed = new UnityEvent();
	bool held;

	// A button on an inactive object cannot be pressed.
	public bool Press()
	{
		if (!gameObject.active || held)
			return false;
		held = true;
		onDown.Invoke();
		return true;
	}

	public void Release()
	{
		if (!held)
			return;
		held = false;
		onUp.Invoke();
	}

	void Update()
	{
		if (held)
			onPressed.Invoke();
	}
}
