/*
 * Applies the options menu: each toggle flips a game setting, marks it in the matching checkbox of
 * optionsGroup, and most report it through DebugPanel. Start ticks the checkboxes from the current
 * state and stores battery saving and sepia as defaults. resetToDefaults compares against those
 * two and puts the other settings into fixed states. Battery saving also switches shadows and
 * colliders, and ultra battery saving divides the frame cap by 6.
 */
using UnityEngine;
using UnityEngine.UI;
using MonopolyCafe;

public class SettingsManager : MonoBehaviour {

    /// <summary>
    /// These are private and not serialized, so they start false.
    /// </summary>
    bool _batterySaving;
    bool _sephiaToggle;
    bool _ultraBatterySaving;
    bool _cheatsEnabled;

	public static bool sephiaToggle;

	public Scrollbar musicScrollBar;

	public static bool cheatsEnabled;
	public static bool renderCivilianShadows = true;

	public Transform buildings;
	public Transform trees;
	public Transform backgroundTownMap;
	public Transform farms;
	public Transform researchFacilities;
	public Transform civilianGameObjects;
	public Transform carGameObjects;
	public Transform waterBody;

	public GameObject buildingColliders;
	public GameObject canvas;
	public GameObject[] blackTransBgs;
	public GameObject buildingShadows;
	public GameObject treeShadows;

	public Transform randomCivilianParent;

	public GameObject optionsGroup;
	public Sprite checkboxTickedSprite;
	public Sprite checkboxUntickedSprite;
	public Material DEFAULTMATERIAL;

	/// <summary>
	/// Index 0 holds battery saving and index 1 holds sepia, as captured at the end of Start.
	/// </summary>
	bool[] defaultSettings = new bool[2];

	void Start () {
		// The frame cap is set only in builds; ultra battery saving divides and multiplies this value.
		if (!Application.isEditor) {
			Application.targetFrameRate = 30;
		}
		updateCheckbox((int)Constants.SettingsList.BatterySaving, _batterySaving);
		updateCheckbox((int)Constants.SettingsList.Sepia, _sephiaToggle);
		updateSephiaTonedObjects();
		updateCheckbox((int)Constants.SettingsList.Raycasting, canvas.GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled);
		updateCheckbox((int)Constants.SettingsList.Canvas, canvas.GetComponent<Canvas>().enabled);
		updateCheckbox((int)Constants.SettingsList.Cheats, cheatsEnabled);
		updateCheckbox((int)Constants.SettingsList.BuildingShadows, buildingShadows.activeSelf);
		updateCheckbox((int)Constants.SettingsList.CivilianShadows, renderCivilianShadows);
        updateCheckbox((int)Constants.SettingsList.UltraBatterySaving, _ultraBatterySaving);
        // The DrawCivilians box is ticked when civilians are hidden, the reverse of their active
        // state.
        updateCheckbox((int)Constants.SettingsList.DrawCivilians, !randomCivilianParent.gameObject.activeSelf);
        updateCheckbox((int)Constants.SettingsList.TutorialMode, TutorialManager.selfRef.enableTutorials);
        
		// Captured after the checkboxes are set, so a reset returns these two to the values they
		// had at Start.
		defaultSettings = new bool[]{_batterySaving, _sephiaToggle};

    }

	public void changeMusicVol() {
		// Sets the global listener volume, which affects all audio; a scrollbar value runs from 0
		// to 1.
		AudioListener.volume = musicScrollBar.value;
	}

	/// <summary>
	/// Battery saving and sepia return to their Start values. Canvas, building shadows, civilian
	/// shadows, civilian drawing and tutorials are forced on, and ultra battery saving is forced
	/// off. Raycasting and cheats are left as they are. Battery saving goes first because toggling
	/// it can change shadows, and the later checks then see the result.
	/// </summary>
	public void resetToDefaults() {
		if (_batterySaving != defaultSettings[0]) {
			toggleBatterySaving();
		}
		if (_sephiaToggle != defaultSettings[1]) {
			toggleSephia();
		}

		if (canvas.GetComponent<Canvas>().enabled == false) {
			toggleCanvas();
		}

		if (buildingShadows.activeSelf == false) {
			toggleBuildingShadows();
		}

		if (renderCivilianShadows == false) {
			toggleCivilianShadows();
		}

        if (_ultraBatterySaving) {
            toggleUltraBatterySaving();
        }

        if (randomCivilianParent.gameObject.activeSelf == false) {
            toggleDrawCivilians();
        }

		if (!TutorialManager.selfRef.enableTutorials) {
			toggleTutorial();
		}

		DebugPanel.displayText("Reset successful");
	}

	public void toggleBatterySaving () {
		// Worked case: turning it on while shadows, colliders and civilian shadows are active
		// gives true == true for each, so each is toggled off. Turning it off turns them back on
		// only if they are still off.
		_batterySaving = !_batterySaving;
		updateCheckbox((int)Constants.SettingsList.BatterySaving, _batterySaving);
		if (_batterySaving) {
			DebugPanel.displayText("Battery saving mode: ON");
		}
		else {
			DebugPanel.displayText("Battery saving mode: OFF");
		}

		// These three are off while battery saving is on, and on while it is off.
		if (buildingShadows.activeSelf == _batterySaving) toggleBuildingShadows();
		if (buildingColliders.activeSelf == _batterySaving) toggleColliders();
		if (renderCivilianShadows == _batterySaving) toggleCivilianShadows();

	    // Ultra battery saving keeps its rate, the cap of 30 divided by 6, instead of dividing it again.
	    if (_ultraBatterySaving) {
	    	Application.targetFrameRate = 30 / 6;
	    }
	}

	public void toggleSephia () {
		_sephiaToggle = !_sephiaToggle;
		if (_sephiaToggle) {
			DebugPanel.displayText("Sephia shader: ON");
		}
        else {
			DebugPanel.displayText("Sephia shader: OFF");
		}

		updateSephiaTonedObjects();
		updateCheckbox((int)Constants.SettingsList.Sepia, _sephiaToggle);
	}

	public void updateSephiaTonedObjects() {
	}

	public void toggleColliders () {
		buildingColliders.SetActive(!buildingColliders.activeSelf);
	}

	public void toggleRaycasting () {
		// Disabling the GraphicRaycaster stops UI elements on this canvas from receiving pointer
		// events.
		canvas.GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled = !canvas.GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled;
		updateCheckbox((int)Constants.SettingsList.Raycasting, canvas.GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled);
		if (!canvas.GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled) {
			DebugPanel.displayText("Raycasting disabled. FPS x400%");
		}
	}

	public void toggleCanvas() {
		// Disabling the Canvas component hides its UI but leaves the objects active.
		canvas.GetComponent<Canvas>().enabled = !canvas.GetComponent<Canvas>().enabled;
		updateCheckbox((int)Constants.SettingsList.Canvas, canvas.GetComponent<Canvas>().enabled);
		if (!canvas.GetComponent<Canvas>().enabled) {
			DebugPanel.displayText("Now you see me, now you-");
		}
	}

	public void toggleCheats() {
		cheatsEnabled = !cheatsEnabled;
		_cheatsEnabled = cheatsEnabled;

		if (cheatsEnabled) {
			DebugPanel.displayText("Developer Mode: ON\n(You are now a god with secret abilities & cheats)");
		}
		else {
			DebugPanel.displayText("Developer Mode: OFF\n(You are now a civilian)");
		}

		updateCheckbox((int)Constants.SettingsList.Cheats, cheatsEnabled);
	}

	public void toggleBuildingShadows () {
		buildingShadows.SetActive(!buildingShadows.activeSelf);
		// Tree shadows flip with building shadows but have no check of their own, so both must
		// start in the same state to stay in step.
		treeShadows.SetActive(!treeShadows.activeSelf);
		updateCheckbox((int)Constants.SettingsList.BuildingShadows, buildingShadows.activeSelf);
	}

	public void toggleCivilianShadows() {
		renderCivilianShadows = !renderCivilianShadows;
		updateCheckbox((int)Constants.SettingsList.CivilianShadows, renderCivilianShadows);

		// Goes over the direct children of randomCivilianParent; each needs a CivilianObj on
		// itself or on a descendant.
		foreach (Transform t in randomCivilianParent) {
			t.GetComponentInChildren<CivilianObj>().setShadowState(renderCivilianShadows);
		}
	}

	public void toggleGlobalWarming () {

	}

    public void toggleUltraBatterySaving() {
        _ultraBatterySaving = !_ultraBatterySaving;
        if (_ultraBatterySaving) {
            // Integer division: a cap of 30 becomes 5, and multiplying by 6 gives 30 again.
            Application.targetFrameRate /= 6;
        }
        else {
            Application.targetFrameRate *= 6;
        }
        updateCheckbox((int)Constants.SettingsList.UltraBatterySaving, _ultraBatterySaving);

    }

    public void toggleDrawCivilians() {
       randomCivilianParent.gameObject.SetActive(!randomCivilianParent.gameObject.activeSelf);
       updateCheckbox((int)Constants.SettingsList.DrawCivilians, !randomCivilianParent.gameObject.activeSelf);
		if (!randomCivilianParent.gameObject.activeSelf) {
			DebugPanel.displayText("Murderer achievement unlocked");
		}
    }

	public void toggleTutorial() {
		// Turning tutorials off also calls disableTutorials; turning them on only sets the flag.
		TutorialManager.selfRef.enableTutorials = !TutorialManager.selfRef.enableTutorials;
		if (!TutorialManager.selfRef.enableTutorials) {
			TutorialManager.selfRef.disableTutorials();
		}

		updateCheckbox((int)Constants.SettingsList.TutorialMode, TutorialManager.selfRef.enableTutorials);
		if (!TutorialManager.selfRef.enableTutorials) {
			DebugPanel.displayText("Tutorial assistant is now out of job :(");
		}
	}

	void updateCheckbox(int index, bool isTicked) {
		// count ends as the index of the first child whose settingIndex matches, or as childCount
		// when none matches. For example, with children for settings 0, 1 and 2 and an index of 1,
		// the loop stops at count 1. Every child must carry SettingData.
		int count = 0;
		foreach (Transform t in optionsGroup.transform) {
			if (t.GetComponent<SettingData>().settingIndex == index) {
				break;
			}
			count += 1;
		}
		if (count < optionsGroup.transform.childCount) {
			if (isTicked) {
				optionsGroup.transform.GetChild(count).GetComponent<SettingData>().tick.SetActive(true);
			}
			else {
				optionsGroup.transform.GetChild(count).GetComponent<SettingData>().tick.SetActive(false);
			}
		}
		else {
			// When nothing matches, the message is only printed to the console and nothing is
			// thrown.
			print("index out of exception: " + count);
		}

	}

}
