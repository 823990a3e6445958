using UnityEngine;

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
                bool tmp = SurveyPanelManager.selfRef.gameObject.activeSelf;
                SurveyPanelManager.selfRef.gameObject.SetActive(!tmp);
            }


        };
    }
    #endregion

    #region Functions
    #endregion
}
