using UnityEngine;

/// <summary>
/// Releasing closes the yearly summary through MainPanelManager during a simulation; otherwise it
/// hides the historical panel's main object.
/// </summary>
public class CloseYearSummaryButtonController : ButtonController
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
            if(SimManager.selfRef.var._isSimulating)
            {
                MainPanelManager.closeYearlySummaryPanelManager();
            }
            else
            {
                HistoricalPanelManager.selfRef.MAIN_OBJ.SetActive(false);
            }
        };
    }
    #endregion

    #region Functions
    #endregion
}
