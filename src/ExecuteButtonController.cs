using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using MonopolyCafe;

/// <summary>
/// Forwards a release straight to the main panel's execute action, with no checks of its own.
/// </summary>
public class ExecuteButtonController : ButtonController 
{
	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();

		btnHandler.OnDown += delegate {

        };
		btnHandler.OnUp += delegate {
			MainPanelManager.pressExecuteButton();
        };

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
