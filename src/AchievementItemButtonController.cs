/*
 * On release, opens the achievement details panel for this item's _id, unless the touch moved or
 * the details panel is already open.
 */
using UnityEngine;

public class AchievementItemButtonController : ButtonController {
	

	// Use this for initialization
	protected override void Start () {
		base.Start();

		btnHandler.OnDown += delegate {
		};
		btnHandler.OnUp += process;
	}

	void process() {
		// A release after the touch has moved does nothing.
		if (UITouchHandler.Moved()) return;

		if (!AchievementPanelManager.selfRef.ACHIEVEMENT_PANEL_EXP_DETAILS.activeSelf) {
			// Needs an AchievementPanelItem on the same object.
			AchievementPanelItem item = GetComponent<AchievementPanelItem>();
			AchievementPanelManager.selfRef.openExpDetails(item._id);
		}
	}

}
