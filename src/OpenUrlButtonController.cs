/*
 * On release, opens the configured URL through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenUrlButtonController : ButtonController 
{
	public string URL;

	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();
		btnHandler.OnDown += delegate {

        };
		btnHandler.OnUp += process;

	}

	private void process()
	{
		Application.OpenURL(URL);
	}
}
