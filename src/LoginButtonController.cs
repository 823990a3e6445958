/*
 * On release, sends the typed username and password, with the fixed course id, to
 * ConnectionManager's logIn.
 */
using UnityEngine;
using UnityEngine.UI;

using MonopolyCafe;

public class LoginButtonController : ButtonController 
{
	public InputField USERNAME;
	public InputField PASSWORD;
	
	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();
		btnHandler.OnDown += delegate {

		};

		btnHandler.OnUp += delegate {
			ConnectionManager.instance.logIn(USERNAME.text, PASSWORD.text, Constants.courseId);
		};
	}
}
