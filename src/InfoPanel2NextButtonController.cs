/*
 * On release, swaps between the survey panel and the historical panel: whichever of the two is
 * shown goes off and the other comes on, so afterwards exactly one is visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPanel2NextButtonController : ButtonController 
{
	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();
		btnHandler.OnUp += process;
		btnHandler.OnDown += delegate {

        };
	}

	private void process()
	{
		if(SurveyPanelManager.selfRef.gameObject.activeSelf)
		{
			SurveyPanelManager.selfRef.gameObject.SetActive(false);
			HistoricalPanelManager.selfRef.MAIN_OBJ.SetActive(true);
		}
		else
		{
			SurveyPanelManager.selfRef.gameObject.SetActive(true);
			HistoricalPanelManager.selfRef.MAIN_OBJ.SetActive(false);
		}
	}
}
