/*
 * Each release of the button calls MainPanelManager.pressActionButton; pressing down does nothing.
 */
using UnityEngine;

public class ActionButtonController : ButtonController {

	// Use this for initialization
	protected override void Start () {
		base.Start();

		btnHandler.OnDown += delegate {
		};
		btnHandler.OnUp += delegate {
			MainPanelManager.pressActionButton();
		};
	}

	void Update () {
	}
}
