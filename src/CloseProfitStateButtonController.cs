using UnityEngine;

/// <summary>
/// Releasing closes the profit statement panel through MainPanelManager's static method.
/// </summary>
public class CloseProfitStateButtonController : ButtonController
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
            MainPanelManager.closeProfitStatePanel();
        };
    }
    #endregion

    #region Functions
    #endregion
}
