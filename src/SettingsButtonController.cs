/*
 * Toggles the assigned settings panel open or closed on each release.
 */
using UnityEngine;
using UnityEngine.UI;
using MonopolyCafe;
using UnityEngine.SceneManagement;
using TMPro;


public class SettingsButtonController : ButtonController 
{
	public GameObject settingsPanel;
	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();
		btnHandler.OnDown += delegate {

        };
		btnHandler.OnUp += delegate 
		{
			settingsPanel.SetActive(!settingsPanel.activeSelf);
        };
	}
}
