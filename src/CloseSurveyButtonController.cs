using UnityEngine;

/// <summary>
/// Releasing hides SURVEYPANEL, then tells SimManager that the survey is finished, but only while a
/// simulation is running.
/// </summary>
public class CloseSurveyButtonController : ButtonController
{
    public GameObject SURVEYPANEL;

    #region Main Functions
    protected override void Start()
    {
        base.Start();

        btnHandler.OnDown += delegate
        {
        };

        btnHandler.OnUp += delegate
        {
            process();
        };
    }

    void process()
    {
        SURVEYPANEL.SetActive(false);

        if (SimManager.selfRef.var._isSimulating)
            SimManager.selfRef.finishSurvey();
    }
    #endregion

    #region Functions
    #endregion
}
