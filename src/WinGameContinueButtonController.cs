/*
 * On button release, hides the win panel and sets EventDirectorManager's flag that the stage win
 * panel was closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinGameContinueButtonController : ButtonController {

	public GameObject winGamePanel; 
	
	// Use this for initialization
	protected override void Start () {
		base.Start();

		btnHandler.OnDown += delegate {
		};
		btnHandler.OnUp += delegate {
			winGamePanel.SetActive(false);
			EventDirectorManager.selfRef.var._closedStageWinPanel = true;
		};
	}
}
