using UnityEngine;

/// <summary>
/// Releasing acts on SimManager's stage: stage 1 opens the details panel, stage 2 switches the
/// survey panel between shown and hidden, and any other stage does nothing.
/// </summary>
public class DetailsButtonController : ButtonController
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
            // the details page is open during simulation stage
            if(SimManager.selfRef.var._stage == 1)
            {
                MainPanelManager.pressDetailsButton();
            }
            else if(SimManager.selfRef.var._stage == 2)
            {
                SurveyPanelManager.selfRef.gameObject.SetActive(!SurveyPanelManager.selfRef.gameObject.activeSelf);
            }


        };
    }
    #endregion

    #region Functions
    #endregion
}
