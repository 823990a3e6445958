using UnityEngine;
using UnityEngine.UI;

public class SummaryButtonController : ButtonController {
	// Use this for initialization
	protected override void Start () {
		base.Start();

		btnHandler.OnDown += delegate {
		};
		btnHandler.OnUp += delegate {
			// Fires on release rather than press, so the summary only opens when the touch ends on
			// this button.
			MainPanelManager.pressSummaryButton();
		};
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
