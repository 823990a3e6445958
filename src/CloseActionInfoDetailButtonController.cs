using UnityEngine;

/// <summary>
/// Releasing closes the action info panel first and then clears every selected card from
/// ActionsManager.
/// </summary>
public class CloseActionInfoDetailButtonController : ButtonController
{
    #region Main Functions
    protected override void Start()
    {
        base.Start();

        btnHandler.OnDown += delegate
        {
        };

        btnHandler.OnUp += delegate
        {
            MainPanelManager.closeActionInfoPanel();
            ActionsManager.selfRef.removeAllSelectedCard();
        };
    }
    #endregion

    #region Functions
    #endregion
}
