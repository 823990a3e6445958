/*
 * Shows one objective in a panel: initItem stores its id and shows the name only when the
 * objective is unlocked, otherwise "?".
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectivePanelItem : MonoBehaviour {

    [HideInInspector]
    public string _id;

    public Text OBJECTIVETEXT;
    public Image GREYOUT_IMG;
    public Image FILL_IMG;
    public Image LOCK_IMG;
	void OnEnable () {

	    // Uses the id stored by initItem, so initItem should run before the item is enabled; only
	    // the unlocked case changes the images.
	    if( ObjectiveManager.selfRef.getObjectiveObj( _id)._unlocked == 1)
        {
            GREYOUT_IMG.gameObject.SetActive(false);
            LOCK_IMG.gameObject.SetActive(false);
        }
	}
	

    public void initItem( ObjectiveObj obj)
    {
        _id = obj._id;

        if (obj._unlocked == 1) {

            OBJECTIVETEXT.text = obj._objectiveName;
        }
        else
        {
            OBJECTIVETEXT.text = "?";
        }
    }
}
