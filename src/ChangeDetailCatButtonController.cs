using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Releasing hands the inspector value fwd to DetailPanelManager.openDetail unchanged.
/// </summary>
public class ChangeDetailCatButtonController : ButtonController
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

            DetailPanelManager.openDetail(fwd);
        };
    }
    #endregion

    #region Functions
    #endregion
}
