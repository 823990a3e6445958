/*
 * On release, toggles PANEL's active state, but only in stage 1. In stage 2 the button has no
 * animation or sound and a release does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using MonopolyCafe;

public class EasyPanelButtonController : ButtonController 
{
	public GameObject PANEL;

	// Use this for initialization
	protected override void Start () 
	{
		// Set before base.Start so the stage 2 values are in place when the base setup runs.
		if(OptionManager.stage == 2)
		{
			_buttonAnim = ButtonAnim.none;
			_buttonSound = ButtonSoundType.none;
		}

		base.Start ();
		btnHandler.OnDown += delegate {

        };
		btnHandler.OnUp += delegate {
			switch(OptionManager.stage)
			{
			case 1:
				PANEL.SetActive(!PANEL.activeSelf);
				break;
			}
        };
	}
}
