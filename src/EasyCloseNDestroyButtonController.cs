/*
 * On release, destroys PANEL if it is active and otherwise activates it, so a second release after
 * reactivation destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class EasyCloseNDestroyButtonController : ButtonController 
{
	public GameObject PANEL;

	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();
		btnHandler.OnDown += delegate {

        };
		btnHandler.OnUp += delegate {
			if(PANEL.activeSelf)
				Destroy(PANEL);
			else
				PANEL.SetActive(true);
        };
	}

}
