using UnityEngine;

/// <summary>
/// Releasing closes the quarterly report panel through MainPanelManager's static method.
/// </summary>
public class CloseQuarterPanelButtonController : ButtonController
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
            MainPanelManager.closeQuarterlyReportPanel();
        };
    }
    #endregion

    #region Functions
    #endregion
}
