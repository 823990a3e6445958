/*
 * On release, opens the objective detail panel for this item's id, unless UITouchHandler reports
 * that the touch moved.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectItemButtonController : ButtonController 
{
	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();
        btnHandler.OnDown += delegate {

        };
		btnHandler.OnUp += delegate 
		{
			if(UITouchHandler.Moved())
				return;

			ObjectivePanelItem objItem = GetComponent<ObjectivePanelItem>(); 
			ObjectivePanelManager.selfRef.openExpandDetPanel(objItem._id);
        };
	}
}
