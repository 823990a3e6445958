using UnityEngine;
using UnityEngine.UI;
using MonopolyCafe;
using TMPro;

/// <summary>
/// Hides the assigned panel when the button is released; the press does nothing.
/// </summary>
public class EasyCloseButtonController : ButtonController 
{
	public GameObject panelToClose;

	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();
		btnHandler.OnDown += delegate {

        };
		btnHandler.OnUp += delegate {
			panelToClose.SetActive(false);
        };
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
