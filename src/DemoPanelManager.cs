/*
 * Keeps a static list of three demographic modes and a current index, reset to the first mode in
 * Awake. Each time the object is enabled, it opens the demographic panel for the current mode with
 * no district.
 */
using UnityEngine;
using System.Collections.Generic;

public class DemoPanelManager : MonoBehaviour {
	public static int currMode;
	public static List<MainPanelManager.DemoPanelMode> modeList;

	void Awake(){
		modeList = new List<MainPanelManager.DemoPanelMode>();
		modeList.Add(MainPanelManager.DemoPanelMode.agegrp);
		modeList.Add(MainPanelManager.DemoPanelMode.consumptage);
		modeList.Add(MainPanelManager.DemoPanelMode.custage);
		currMode = 0;

	}

	void OnEnable(){



		MainPanelManager.openDemographicPanel(modeList[currMode],DemographicManager.DistrictName.none);
		
	}
}
