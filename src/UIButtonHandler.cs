using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Sits on every button and turns a press on it into OnDown and its release into OnUp. Nothing is
/// raised while the component is disabled or not interactable. It is the button itself, so code that
/// greys out the Button stops its presses.
/// </summary>
public class UIButtonHandler : Button, IPointerDownHandler, IPointerUpHandler {

	public delegate void ButtonEvent();
	public event ButtonEvent OnDown;
	public event ButtonEvent OnUp;

	public void OnPointerDown(PointerEventData eventData)
	{
		// The touch is looked at as it begins, so a drag from here cancels the tap (UITouchHandler.Moved)
		// even while nothing else reads the touch each frame.
		UITouchHandler.Down();
		if(enabled && IsInteractable() && OnDown != null)
			OnDown();
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if(enabled && IsInteractable() && OnUp != null)
			OnUp();
	}
}
