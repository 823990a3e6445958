/*
 * Shows the result of a login attempt. Each result method shows its fixed message on the response
 * panel unless it is passed a non-empty message. On success, the login controls for both layouts
 * are hidden and the auth flag is set. The flow then either opens the terms panel or prepares the
 * game right away. Accepting the terms sends guests through an ad whose close callback prepares
 * the game; everyone else goes straight there. prepareGame reveals the start button and passes on
 * the user stored by setUserToAuth.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using UnityEngine.UI;
using MonopolyCafe;

public class LogInManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so the instance that woke last is the one reached through selfRef.
	/// </summary>
	private static LogInManager _selfRef;
	
	public GameObject RESPONSE_PANEL;
	public Text RESPONSE_TEXT;
	
	public GameObject START_GAME_BTN;
	public Animator TITLE_TEXT_ANIMATOR;
	
	private bool _authSuccess;
	
	// Android UI
	public GameObject LOGINTEXT1;
	public GameObject LOGINFIELD1;
	public GameObject LOGINFIELD2;
	public GameObject LOGINBUTTON;
	public GameObject SIGNUPBUTTON;
	public GameObject SIGNUPASGUESTBUTTON;
	public GameObject SEPARATOR;
	
	// WGL UI
	public GameObject LOGINFIELD1_WGL;
	public GameObject LOGINFIELD2_WGL;
	public GameObject LOGINBUTTON_WGL;
	
	/// <summary>
	/// Stays empty until setUserToAuth is called; prepareGame forwards whatever it holds, an empty
	/// string included.
	/// </summary>
	private string _userToAuth = string.Empty;
	
	public GameObject TOS;
	
	public string userToAuth { get { return _userToAuth; } }
	
	private readonly string LogInSuccessStr = "Success!";
	private readonly string WrongUserPassStr = "Your username and password is entered incorrectly! Please try again";
	private readonly string DontHaveCourseStr = "You do not have this course registered! Please contact the educator in charge.";
	private readonly string HavenUnlockCourseStr = "You don't have this course unlocked yet! Please contact the educator in charge.";
	private readonly string GeneralErrorStr = "There is an error! We are sorry!";
	private readonly string SystemErrorStr = "System error [code]";
	private readonly string NoResponseStr = "Sorry but the servers are unreachable at the moment. Please try again later.";
	
	public static LogInManager selfRef { get {return _selfRef;} }	
	
	public bool authSuccess { get { return _authSuccess; } }
	
	public void setUserToAuth(string user)
	{
		_userToAuth = user;
	}
	
	void openResponsePanel(string message)
	{
		RESPONSE_PANEL.SetActive(true);
		RESPONSE_TEXT.text = message;
	}
	
	public void closeResponsePanel()
	{
		RESPONSE_PANEL.SetActive(false);
	}
	
	public void logInSuccess(string message = "")
	{
		string value;
		// Only an exactly empty string picks the default; a null argument is passed on to the
		// panel text as null.
		if(message == string.Empty) value = LogInSuccessStr;
		else value = message;
		
		HideLogInInterface();
		
		// Set before the terms check, so authSuccess already reads true while the terms panel is
		// still waiting for acceptance.
		_authSuccess = true;
		openResponsePanel(value);
		
		// TermsAndConditionsVar._var must already be assigned and loaded, which the main menu's
		// Awake does, or this line throws.
		if(!TermsAndConditionsVar._var._hasAcceptedTOS)
		{
			showTOS();	
		}
		else
		{
			prepareGame(_userToAuth);
		}
	}
	
	public void wrongUserPass(string message = "")
	{
		string value;
		if(message == string.Empty) value = WrongUserPassStr;
		else value = message;
		
		openResponsePanel(value);
	}
	
	public void errorMessage(string message = "")
	{
		string value;
		if(message == string.Empty) value = GeneralErrorStr;
		else value = message;
		
		openResponsePanel(value);
	}
	
	public void dontHaveCourse(string message = "")
	{
		string value;
		if(message == string.Empty) value = DontHaveCourseStr;
		else value = message;
		
		openResponsePanel(value);
	}
	
	public void havenUnlockCourse(string message = "")
	{
		string value;
		if(message == string.Empty) value = HavenUnlockCourseStr;
		else value = message;
		
		openResponsePanel(value);
	}
	
	public void systemError(string message = "")
	{
		string value;
		if(message == string.Empty) value = SystemErrorStr;
		else value = message;
		
		openResponsePanel(value);
	}
	
	public void serverNoResponse(string message = "")
	{
		string value;
		if(message == string.Empty) value = NoResponseStr;
		else value = message;
		
		openResponsePanel(value);
	}
	
	public void showTOS()
	{
		TOS.SetActive(true);
	}
	
	public void acceptedTOS()
	{
		// For guests, prepareGame runs only from onAdClose, so the start button appears once the
		// ad reports closing.
		if(OptionManager._signInGuest)
		{
			// Show ad
			AdManager.selfRef.showAd(new EventHandler<EventArgs>(onAdClose));
		}
		else
		{
			prepareGame(_userToAuth);
		}
	}
	
	// Callback for ad close
	public void onAdClose(object sender, EventArgs args)
	{
		prepareGame(_userToAuth);
	}
	
	public void prepareGame(string user)
	{
		START_GAME_BTN.SetActive(true);
		GameSettingsManager.setUsername(user);
	}
	
	/// <summary>
	/// Both layouts' controls are hidden on every platform, so each of these fields must be
	/// assigned or SetActive throws.
	/// </summary>
	public void HideLogInInterface()
	{
		// Android UI
		LOGINTEXT1.SetActive(false);
		LOGINFIELD1.SetActive(false);
		LOGINFIELD2.SetActive(false);
		LOGINBUTTON.SetActive(false);
		SIGNUPBUTTON.SetActive(false);
		SIGNUPASGUESTBUTTON.SetActive(false);
		SEPARATOR.SetActive(false);
		
		// WGL UI
		LOGINFIELD1_WGL.SetActive(false);
		LOGINFIELD2_WGL.SetActive(false);
		LOGINBUTTON_WGL.SetActive(false);
	}
	
	void Awake()
	{
		_selfRef = this;
		_authSuccess = false;
	}
}
