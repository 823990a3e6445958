using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TGASDK;

public class LAPManager : MonoBehaviour {

	public static LAPManager selfRef;

	// Use this for initialization
	void Awake () {
		// The first instance survives scene loads; later copies destroy themselves.
		if (selfRef == null) {
			selfRef = this;
			DontDestroyOnLoad (gameObject);

			StartCoroutine (AutoLogin ());
		} else {
			// This ensures that only one LAP manager is present in our game
			Destroy (gameObject);
		}
	}

	// Note: This function serves as a debugger to allow us to connect to LAP on the Editor or PC
	public void ConnectLAP(string classID, string studentID)
	{
		// Pass in the details of Manual Authentication to be checked by the System
		StartCoroutine(Connect(classID,studentID));
	}

	IEnumerator Connect(string classID, string studentID)
	{

		TGA.TGAAuth lapAuth = new TGA.TGAAuth(this, TGA.TGAAuth.AuthUser(classID,studentID));
		// Yielding a string only waits one frame; authResult is compared below after that.
		yield return lapAuth.authResult;

		// If true, login was successful, auto login
		if (lapAuth.authResult.Equals ("true")) {
			LogInManager.selfRef.logInSuccess (string.Empty);
		} else {
			// Login Failed, Display Error Message
			OptionManager.openNoConnectionNoteBox();
		}
	}

	IEnumerator AutoLogin()
	{
		// Polls once a second until the user is logged in.
		while (true)
		{
			yield return new WaitForSeconds(1f);

			// First, check if the user is already logged in externally via the LAP System
			if(TGA.LoggedInExternally())
			{
				// If yes, Set user State
				TGA.UpdateUserState("In Main Menu");

				// Hide Local Log-in Interface
				LogInManager.selfRef.HideLogInInterface();

				// Runs on every poll while logged in externally until IsUserLoggedIn returns true.
				LogInManager.selfRef.logInSuccess (string.Empty);

			}

			// Now, Check if the user has successfully logged in BOTH externally and via the GameDevProject
			if(TGA.IsUserLoggedIn())
			{
				// If true, Stop the Auto-Login Coroutine Simulation
				yield break;
			}
		}
	}
	
}
