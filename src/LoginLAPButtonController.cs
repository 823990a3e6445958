/*
 * On release, passes the text of the class id and student id fields to LAPManager.ConnectLAP.
 */
using UnityEngine;
using UnityEngine.UI;

using MonopolyCafe;

public class LoginLAPButtonController : ButtonController 
{
	public InputField CLASSID;
	public InputField STUDENTID;
	
	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();
		btnHandler.OnDown += delegate {

		};

		btnHandler.OnUp += delegate {
			LAPManager.selfRef.ConnectLAP(CLASSID.text, STUDENTID.text);

		};

	}
}
