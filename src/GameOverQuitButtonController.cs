/*
 * On release, ends the current stage through SimManager, calling endOfStage1 or endOfStage2 by the
 * stored stage number; any other stage does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class GameOverQuitButtonController : ButtonController 
{
	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();
		btnHandler.OnDown += delegate {

        };
		btnHandler.OnUp += delegate {
			if(SimManager.selfRef.var._stage == 1)
			{
				SimManager.endOfStage1();
			}
			else if(SimManager.selfRef.var._stage == 2)
			{
				SimManager.endOfStage2();
			}
        };

	}
}
