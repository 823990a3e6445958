/*
 * On release, calls TGASDK's TGA.ScreenShotToCreatubbles.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenShotButtonController : ButtonController 
{
	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();
		btnHandler.OnDown += delegate {

        };
		btnHandler.OnUp += delegate 
		{
			TGASDK.TGA.ScreenShotToCreatubbles();
        };
	}
}
