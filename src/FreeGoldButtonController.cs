/*
 * A hidden cheat that times how long the button is held. After 4 seconds, each frame adds gold to
 * SimManager's money and to InfoPanelManager, but only while cheats are enabled in settings and
 * both panels are open.
 */
using UnityEngine;
using MonopolyCafe;

public class FreeGoldButtonController : ButtonController 
{
	public float timeHeldDown = 0.0f;
	public bool isHoldingDownButton = false;
	InfoPanelManager infoPanelManager;
	public GameObject MetricsPanel;
	public GameObject achievementPanel;
	
	[Tooltip("overrides conditions. if this is set to false, no matter what u do, u cannot CHEAT")]
	public bool allowCheats = true;
	
	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();
		btnHandler.OnDown += delegate {
			isHoldingDownButton = true;
        };
		btnHandler.OnUp += delegate {
			isHoldingDownButton = false;
			timeHeldDown = 0.0f;
        };

		infoPanelManager = GameObject.Find("InfoPanels").GetComponent<InfoPanelManager>();

		// Any missing reference turns the cheat off for good, so Update never reaches a panel
		// check on a null field.
		if(infoPanelManager == null || MetricsPanel == null || achievementPanel == null) 
			allowCheats = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (isHoldingDownButton) {
			timeHeldDown += Time.deltaTime;
			if(allowCheats && timeHeldDown >= 4.0f)
			{
				if(SettingsManager.cheatsEnabled && MetricsPanel.activeSelf && achievementPanel.activeSelf)
				{
					// Gold scales with frame time at about 50000 per second: a 0.02 s frame gives
					// RoundToInt(1000) = 1000.
					int gold = Mathf.RoundToInt(Time.deltaTime * 50000.0f);
					SimManager.selfRef.var._money += gold;
					infoPanelManager.addMoney(gold);
				}
			}
		}
	}

}
