/*
 * On button release, closes the given panel, marks the terms as accepted and saves that flag, then
 * notifies LogInManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class TOSConfirmButtonController : ButtonController {

	public GameObject panelToClose;

	// Use this for initialization
	protected override void Start () {
		base.Start();

		btnHandler.OnDown += delegate {
		};
		btnHandler.OnUp += delegate {
			panelToClose.SetActive(false);
			TermsAndConditionsVar._var._hasAcceptedTOS = true;
			TermsAndConditionsVar._var.saveData();
			LogInManager.selfRef.acceptedTOS();
		};
	}
}
