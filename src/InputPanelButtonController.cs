/*
 * On release, hands this button, including its clickTime value, to
 * InputTextFieldPanelManager.buttonClick.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputPanelButtonController : ButtonController
{
	public int clickTime;

	protected override void Start ()
	{
		base.Start ();

		btnHandler.OnDown += delegate {

        };

		btnHandler.OnUp += delegate {
			InputTextFieldPanelManager.selfRef.buttonClick(this);
        };
	}
}
