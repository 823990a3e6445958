/*
 * Each release flips ACHIEVEMENT_ITEMS between shown and hidden, based on its current active flag.
 */
using UnityEngine;

public class AchievementPanelButtonController : ButtonController {
	public GameObject ACHIEVEMENT_ITEMS;


	// Use this for initialization
	protected override void Start () {
		base.Start();

		btnHandler.OnDown += delegate {
		};
		btnHandler.OnUp += delegate {
			ACHIEVEMENT_ITEMS.SetActive(!ACHIEVEMENT_ITEMS.activeSelf);
		};
	}

}
