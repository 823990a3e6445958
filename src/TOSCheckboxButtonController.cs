/*
 * On button release, toggles a terms checkbox: it flips the tick and the confirm button's
 * interactability and shows the sprite matching the tick.
 */
using UnityEngine;
using UnityEngine.UI;

public class TOSCheckboxButtonController : ButtonController {
	public GameObject CHECKBOX_TICK;
	public Image CONFIRM_BUTTON_IMG;
	public UIButtonHandler CONFIRM_BUTTON_HANDLE;
	public Sprite DISABLED_SPRITE;
	public Sprite ENABLED_SPRITE;

	// Use this for initialization
	protected override void Start () {
		base.Start();

		btnHandler.OnDown += delegate {
		};
		btnHandler.OnUp += process;
	}

	void process(){
		CHECKBOX_TICK.SetActive(!CHECKBOX_TICK.activeSelf);

		// Interactability is flipped rather than set from the tick, so tick and button must start
		// in matching states to stay in step.
		CONFIRM_BUTTON_HANDLE.interactable = !CONFIRM_BUTTON_HANDLE.IsInteractable();
		if(CHECKBOX_TICK.activeSelf)
			CONFIRM_BUTTON_IMG.sprite = ENABLED_SPRITE;
		else
			CONFIRM_BUTTON_IMG.sprite = DISABLED_SPRITE;
	}
}
