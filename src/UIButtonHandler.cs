using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Sits on every button and turns a press on it into OnDown and its release into OnUp. Nothing is
/// raised while the component is disabled or not interactable.
/// </summary>
public class UIButtonHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public delegate void ButtonEvent();
	public event ButtonEvent OnDown;
	public event ButtonEvent OnUp;

	public bool interactable = true;

	public bool IsInteractable()
	{
		return interactable;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// The touch is looked at as it begins, so a drag from here cancels the tap (UITouchHandler.Moved)
		// even while nothing else reads the touch each frame.
		UITouchHandler.Down();
		if(enabled && interactable && OnDown != null)
			OnDown();
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if(enabled && interactable && OnUp != null)
			OnUp();
	}
}
