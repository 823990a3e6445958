/*
 * Releasing opens the detail panel for actionMainObj. If ActionInfoDetailPanelManager has no
 * instance, the release does nothing beyond the base behaviour.
 */
using UnityEngine;

public class CardInfoDetailButtonController : ButtonController
{
    public GameObject actionMainObj;

    #region Main Functions
    protected override void Start()
    {
        base.Start();
        btnHandler.OnDown += delegate
        {
        };

        btnHandler.OnUp += delegate
        {
            if(ActionInfoDetailPanelManager.selfRef != null)
            {
                ActionInfoDetailPanelManager.selfRef.openActionInfoPanel(actionMainObj);
            }
            else
            {

            }
        };
    }
    #endregion

    #region Functions
    #endregion
}
