using UnityEngine;

/// <summary>
/// Releasing makes the assigned SettingsManager put every setting back to its default.
/// </summary>
public class DefaultSettingsButtonControllerSe : ButtonController
{
    public SettingsManager settingsManager;

    #region Main Functions
    protected override void Start()
    {
        base.Start();

        btnHandler.OnDown += delegate
        {
        };

        btnHandler.OnUp += delegate
        {
            settingsManager.resetToDefaults();
        };
    }
    #endregion

    #region Functions
    #endregion
}
