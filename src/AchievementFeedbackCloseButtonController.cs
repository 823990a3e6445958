/*
 * Makes this button, on release, call AchievementPanelManager's continue-reveal or
 * continue-complete method, chosen by BUTTON_TYPE.
 */
using UnityEngine;

public class AchievementFeedbackCloseButtonController : ButtonController {
	public enum AchievementFeedbackBtnType {
		reveal,
		complete
	}

	public AchievementFeedbackBtnType BUTTON_TYPE;

	// Use this for initialization
	protected override void Start () {
		base.Start();

		btnHandler.OnDown += delegate {
		};
		// BUTTON_TYPE is read only once, here, so changing it after Start does not change which
		// method is subscribed.
		if (BUTTON_TYPE == AchievementFeedbackBtnType.reveal) {
			btnHandler.OnUp += closeReveal;
		}
		else if (BUTTON_TYPE == AchievementFeedbackBtnType.complete) {
			btnHandler.OnUp += closeComplete;
		}
	}

	void closeReveal() {
		AchievementPanelManager.selfRef.processContinueReveal();
	}

	void closeComplete() {
		AchievementPanelManager.selfRef.processContinueComplete();
	}


}
