/*
 * On button release, changes the survey panel's page by one step: forward normally, backward when
 * goPrev is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class SurveyTypeArrowButtonController : ButtonController {
	public bool goPrev;

	// Use this for initialization
	protected override void Start () {
		btnHandler.OnDown += delegate {
		};
		btnHandler.OnUp += process;
	}

	void process(){
		if(!goPrev){
			SurveyPanelManager.selfRef.changePage(1);
		}else{
			SurveyPanelManager.selfRef.changePage(-1);


		}
	}
}
