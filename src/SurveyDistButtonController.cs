/*
 * On button release, moves the survey panel's district by one: backward when isPrev is set,
 * forward otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class SurveyDistButtonController : ButtonController {
	public bool isPrev;

	// Use this for initialization
	protected override void Start () {
		base.Start();
		
		btnHandler.OnDown += delegate {
		};
		btnHandler.OnUp += process;
	}
	
	void process(){
		if(isPrev)
			SurveyPanelManager.selfRef.changeDist(-1);
		else
			SurveyPanelManager.selfRef.changeDist(1);
	}
}
