using UnityEngine;

/// <summary>
/// Releasing calls DialougueManager.endBeginningStuff, a static call that needs no DialougueManager
/// instance.
/// </summary>
public class CloseAllDialougueButtonController : ButtonController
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
            closeAllDialougue();
        };
    }

    void closeAllDialougue()
    {
        DialougueManager.endBeginningStuff();
    }
    #endregion

    #region Functions
    #endregion
}
