/*
 * On release, shows the terms screen through LogInManager, marks a guest sign-in in OptionManager
 * and hides every object in THINGS_TO_DISABLE.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class SignInAsGuestButtonController : ButtonController
{
	// Use this for initialization
	public GameObject[] THINGS_TO_DISABLE;

	protected override void Start ()
	{
		base.Start ();
		btnHandler.OnUp += process;
		btnHandler.OnDown += delegate {
		};
	}

	private void process()
	{
		LogInManager.selfRef.showTOS();
		OptionManager._signInGuest = true;
		for(int i=0; i<THINGS_TO_DISABLE.Length; i++)
		{
			THINGS_TO_DISABLE[i].SetActive(false);
		}
	}
}
