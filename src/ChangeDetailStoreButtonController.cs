using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Both handlers are empty, so a release only runs the base animation, sound, record and tutorial
/// steps.
/// </summary>
public class ChangeDetailStoreButtonController : ButtonController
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
        };
    }
    #endregion
}
