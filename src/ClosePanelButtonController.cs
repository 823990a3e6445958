using UnityEngine;

/// <summary>
/// Releasing closes panelToClose through MainPanelManager, using the panel type read from its
/// PanelManager component.
/// </summary>
public class ClosePanelButtonController : ButtonController
{
    public GameObject panelToClose;

    #region Main Functions
    protected override void Start()
    {
        base.Start();

        btnHandler.OnDown += delegate
        {
        };

        btnHandler.OnUp += delegate
        {
            // Runs before the close request, so SimManager hears that the summary has closed
            // before MainPanelManager closes the panel.
            processCloseSummaryPage();
            MainPanelManager.PanelType pt = panelToClose.GetComponent<PanelManager>().panelType;
            MainPanelManager.pressClosePanelButton(pt);
        };
    }

    void processCloseSummaryPage()
    {
        // Continues only for a summary panel while the simulation is running; any other panel
        // type, or no running simulation, skips straight to the normal close.
        if(panelToClose.GetComponent<PanelManager>().panelType != MainPanelManager.PanelType.summary ||
            !SimManager.selfRef.var._isSimulating)
        {
            return;
        }

        this.transform.parent.parent.gameObject.SetActive(false); // this is the fin button, and parent.parent is the EOG panel

        SimManager.selfRef.summaryPanelHasClosed();
    }

    void Update()
    {
    }
    #endregion

    #region Functions
    #endregion
}
