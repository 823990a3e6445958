/*
 * Maps a settings checkbox to one SettingsManager toggle. At start it caches the index from its
 * SettingData. Each release that is not a moved touch compares that index with the
 * Constants.SettingsList values and calls the matching toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using MonopolyCafe;
using UnityEngine.SceneManagement;
using TMPro;


public class SettingsCheckboxButtonController : ButtonController 
{
    public SettingsManager settingsManager;
    public SettingData settingData;

    int btnIndex;

	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();
        // The index is read once, so changing settingData.settingIndex after Start does not change
        // which toggle fires.
        btnIndex = settingData.settingIndex;

        btnHandler.OnDown += delegate {
        };

        btnHandler.OnUp += delegate
        {
            // A release after the touch moved does nothing.
            if (!UITouchHandler.Moved())
            {
                // Only the first matching entry fires, and an index that matches none of the
                // listed settings changes nothing. The comparison is on ints, so settingIndex must
                // follow the enum's numbering.
                if (btnIndex == (int) Constants.SettingsList.BatterySaving)
                    settingsManager.toggleBatterySaving();
                else if (btnIndex == (int) Constants.SettingsList.Sepia)
                    settingsManager.toggleSephia();
                else if (btnIndex == (int) Constants.SettingsList.Raycasting)
                    settingsManager.toggleRaycasting();
                else if (btnIndex == (int) Constants.SettingsList.Canvas)
                    settingsManager.toggleCanvas();
                else if (btnIndex == (int) Constants.SettingsList.Cheats)
                    settingsManager.toggleCheats();
                else if (btnIndex == (int) Constants.SettingsList.BuildingShadows)
                    settingsManager.toggleBuildingShadows();
                else if (btnIndex == (int) Constants.SettingsList.CivilianShadows)
                    settingsManager.toggleCivilianShadows();
                else if (btnIndex == (int) Constants.SettingsList.GlobalWarming)
                    settingsManager.toggleGlobalWarming();
                else if (btnIndex == (int)Constants.SettingsList.UltraBatterySaving)
                    settingsManager.toggleUltraBatterySaving();
                else if (btnIndex == (int)Constants.SettingsList.DrawCivilians)
                    settingsManager.toggleDrawCivilians();
                else if (btnIndex == (int)Constants.SettingsList.TutorialMode)
                    settingsManager.toggleTutorial();
            }
        };
	}
}
