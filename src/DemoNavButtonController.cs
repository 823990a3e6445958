using UnityEngine;

public class DemoNavButtonController : ButtonController
{
    public bool goFwd; // is the button forward or backward

    /// <summary>
    /// Static and never read here.
    /// </summary>
    static bool hasInit = false; // check if this controller has init

    private DemographicManager.DistrictName currName; // the current name of the district

    #region Main Functions
    protected override void Start()
    {
        base.Start();

        btnHandler.OnDown += delegate
        {
        };

        btnHandler.OnUp += delegate
        {
            // Each press steps from the district on screen.
            currName = MainPanelManager.currDemoPanelDistrict;
            if (goFwd)
            {
                nextName();
            }
            else
            {
                prevName();
            }
            MainPanelManager.goToNextPageInPanel(currName);
        };
    }
    #endregion

    #region Functions
    // move to next name
    void nextName()
    {
        // Going forward past none sticks at Finance instead of wrapping round.
        currName = currName + 1;

        if(currName > DemographicManager.DistrictName.none)
        {
            currName = DemographicManager.DistrictName.Finance;
        }
    }

    // move to previous name
    void prevName()
    {
        // Going back below 0 sticks at none, so none is the lowest stop.
        currName = currName - 1;

        if((int)currName < 0)
        {
            currName = DemographicManager.DistrictName.none;
        }
    }
    #endregion
}
