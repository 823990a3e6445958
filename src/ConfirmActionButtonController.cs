using UnityEngine;

/// <summary>
/// Releasing closes the action info panel first and then starts SimManager's pre-execution step.
/// </summary>
public class ConfirmActionButtonController : ButtonController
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
            SimManager.selfRef.preExecution();
        };
    }
    #endregion

    #region Functions
    #endregion
}
