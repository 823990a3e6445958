/*
 * Hidden long-press shortcut: holding the button for two seconds swaps the login panels for the
 * ones after login, shows the terms of service and writes a message on the debug panel. Press and
 * release only set a flag, and Update adds each frame's time to a counter while that flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class BypassLoginButtonController : ButtonController
{
    public GameObject[] panelsToDisable;
    public GameObject[] panelsToEnable;
    public GameObject debugPanel;
    public Text debugText;

    private float durationHeldDownButton;
    private bool holdingDownButton;

    #region Main Functions
    protected override void Start()
    {
        base.Start();

        btnHandler.OnDown += delegate
        {
            holdingDownButton = true;
        };

        // Releasing before two seconds throws away the partial hold, so the next press starts
        // again from zero.
        btnHandler.OnUp += delegate
        {
            holdingDownButton = false;
            durationHeldDownButton = 0f;
        };
    }

    void Update()
    {
        if(holdingDownButton)
        {
            // For example, at 60 frames a second, about 120 frames of holding add up to 2.
            durationHeldDownButton += Time.deltaTime;
        }

        // Runs once a press; the held time starts again only with the next press.
        if (durationHeldDownButton >= 2f)
        {
            bypassLogin();
            // Clearing the flag stops the counter during the rest of this press; the later release
            // still sets the flag and counter to false and zero, and still plays the base sound
            // and tutorial steps.
            holdingDownButton = false;
            durationHeldDownButton = 0f;
        }
    }
    #endregion

    #region Functions
    private void bypassLogin()
    {
        // Panels are disabled before others are enabled, so a panel listed in both arrays ends up
        // active.
        foreach(GameObject panel in panelsToDisable)
        {
            panel.SetActive(false);
        }

        foreach(GameObject panel in panelsToEnable)
        {
            panel.SetActive(true);
        }

        LogInManager.selfRef.showTOS();

        debugPanel.SetActive(true);
        debugText.text = "<color=lime>Login Bypass successful!</color>";
    }
    #endregion
}
