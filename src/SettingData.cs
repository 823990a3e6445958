using UnityEngine;

/// <summary>
/// One row of the settings list: the setting it toggles (Constants.SettingsList) and its tick.
/// </summary>
public class SettingData : MonoBehaviour {
	public int settingIndex;
	public GameObject tick;
}
