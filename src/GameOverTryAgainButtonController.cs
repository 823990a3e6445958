/*
 * On release, calls SimManager's continue routine for the current stage, endOfStage1Cont or
 * endOfStage2Cont; a stage other than 1 or 2 leaves the press without effect.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using MonopolyCafe;
using UnityEngine.SceneManagement;

public class GameOverTryAgainButtonController : ButtonController 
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
				SimManager.endOfStage1Cont();
			}
			else if(SimManager.selfRef.var._stage == 2)
			{
				SimManager.endOfStage2Cont();
			}
        };
	}
}
