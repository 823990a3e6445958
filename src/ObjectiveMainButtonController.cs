/*
 * On release, opens the expanded objective panel, skipping it when UITouchHandler reports that the
 * touch moved.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ObjectiveMainButtonController : ButtonController 
{
	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();
        btnHandler.OnDown += delegate {

        };
        btnHandler.OnUp += process;
	}

    void process()
    {
		if(UITouchHandler.Moved())
			return;

        ObjectivePanelManager.selfRef.openExpandPanel();
    }
}
