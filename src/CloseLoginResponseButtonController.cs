using UnityEngine;

/// <summary>
/// Releasing asks the LogInManager instance to close the login response panel.
/// </summary>
public class CloseLoginResponseButtonController : ButtonController
{

    #region Main Functions
    protected override void Start()
    {
        btnHandler.OnDown += delegate
        {
        };

        btnHandler.OnUp += delegate
        {
            LogInManager.selfRef.closeResponsePanel();
        };
    }
    #endregion

    #region Functions
    #endregion
}
