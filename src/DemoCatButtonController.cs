using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Steps the shared demographic mode index forward or back, wrapping round, and reopens the
/// demographic panel for that mode and the current district.
/// </summary>
public class DemoCatButtonController : ButtonController
{
    public int fwd;

    #region Main Functions
    protected override void Start()
    {
        base.Start();

        btnHandler.OnDown += delegate
        {
        };

        btnHandler.OnUp += delegate
        {
            processCat();
        };
    }

    void processCat()
    {
        // go forward
        if(fwd >= 1)
        {
            DemoPanelManager.currMode++;
        }
        else if(fwd <= -1)
        {
            DemoPanelManager.currMode--;
        }

        // circle back
        if(DemoPanelManager.currMode < 0)
        {
            DemoPanelManager.currMode = DemoPanelManager.modeList.Count - 1;
        }
        else if(DemoPanelManager.currMode >= DemoPanelManager.modeList.Count)
        {
            DemoPanelManager.currMode = 0;
        }

        MainPanelManager.openDemographicPanel(DemoPanelManager.modeList[DemoPanelManager.currMode], MainPanelManager.currDemoPanelDistrict);
    }
    #endregion

    #region Functions
    #endregion
}
