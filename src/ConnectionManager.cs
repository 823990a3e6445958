/*
 * Sends login and progress data to a web service as form POSTs and routes the answers back to the
 * login screen. Each method builds a request from Constants URLs and keys and sends it, and its
 * callback runs later. The login callback decodes the JSON answer and picks a LogInManager message
 * by the answer's error flag and status code, while the other callbacks only act visibly by
 * opening a no-connection box when a request does not finish. The three data senders return
 * quietly for guests or when no token is stored, so they depend on logIn having stored a token
 * through OptionManager.setToken.
 */
using System;
using System.Collections;
using BestHTTP;
using MonopolyCafe;

public class ConnectionManager
{
	private static ConnectionManager _instance;
	/// <summary>
	/// Null until Initialize runs; each Initialize call replaces it with a new instance.
	/// </summary>
	public static ConnectionManager instance
	{
		get
		{
			return _instance;
		}
	}
	/// <summary>
	/// Protected, so outside subclasses only Initialize creates instances.
	/// </summary>
	protected ConnectionManager()
	{
	}
	public static void Initialize()
	{
		_instance = new ConnectionManager();
	}
	/// <summary>
	/// The username is lowercased and trimmed, the password only trimmed, and the normalized name
	/// goes to LogInManager before sending. The method always returns 0; the outcome arrives later
	/// through OnLogIn.
	/// </summary>
	public int logIn(string username, string password, string courseId)
	{
		username = username.ToLower();
		username = username.Trim();
		password = password.Trim();
		LogInManager.selfRef.setUserToAuth(username);
		HTTPRequest request = new HTTPRequest(new Uri(Constants.urlBase + Constants.urlLogin), HTTPMethods.Post, OnLogIn);
		request.AddField(Constants.keyUserId, username);
		request.AddField(Constants.keyPassword, password);
		// This course id is the caller's argument, while the other senders always use
		// Constants.courseId.
		request.AddField(Constants.keyCourseId, courseId);
		request.Send();
		return 0;
	}
	public void testConnections(string url)
	{
		// Both overloads report to the same test handlers: this one uses GET with no data, the
		// other POSTs the given table.
		new HttpRequestCall(HttpRequestCall.Method.GET, url, OnTestSuccess, OnTestFail);
	}
	public void testConnections(string url, Hashtable data)
	{
		new HttpRequestCall(HttpRequestCall.Method.POST, url, OnTestSuccess, OnTestFail, data);
	}
	public void sendRedFlag(string username, string qnNum, string isCorrect)
	{
		// Sent only for a logged-in, non-guest user with a non-empty token; the other two senders
		// do not check isLoggedIn.
		if (OptionManager._signInGuest)
		{
			return;
		}
		if (!GameSettingsManager.isLoggedIn)
		{
			return;
		}
		if (OptionManager.token == null)
		{
			return;
		}
		if (OptionManager.token == string.Empty)
		{
			return;
		}
		HTTPRequest request = new HTTPRequest(new Uri(Constants.urlBase + Constants.urlData), HTTPMethods.Post, OnSendRedFlag);
		request.AddField(Constants.keyUserId, username);
		request.AddField(Constants.keyQnIndex, qnNum);
		request.AddField(Constants.keyQnIsCorrect, isCorrect);
		request.AddField(Constants.keyCourseId, Constants.courseId);
		request.AddField(Constants.keyToken, OptionManager.token);
		request.Send();
	}
	public void sendGameStatus(string status, string username)
	{
		if (OptionManager._signInGuest)
		{
			return;
		}
		if (OptionManager.token == null)
		{
			return;
		}
		if (OptionManager.token == string.Empty)
		{
			return;
		}
		HTTPRequest request = new HTTPRequest(new Uri(Constants.urlBase + Constants.urlGameStat), HTTPMethods.Post, OnGameStat);
		request.AddField(Constants.keyUserId, username);
		request.AddField(Constants.keyCourseId, Constants.courseId);
		request.AddField(Constants.keyToken, OptionManager.token);
		request.AddField(Constants.keyStatus, status);
		request.Send();
	}
	public void sendLogUserData(string username, string actionStr, string achieveStr)
	{
		if (OptionManager._signInGuest)
		{
			return;
		}
		if (OptionManager.token == null)
		{
			return;
		}
		if (OptionManager.token == string.Empty)
		{
			return;
		}
		HTTPRequest request = new HTTPRequest(new Uri(Constants.urlBase + Constants.urlLogUserData), HTTPMethods.Post, OnSendLogUserData);
		request.AddField(Constants.keyUserId, username);
		request.AddField(Constants.keyCourseId, Constants.courseId);
		request.AddField(Constants.keyToken, OptionManager.token);
		request.AddField(Constants.keyActionPerTurn, actionStr);
		request.AddField(Constants.keyAchieveStr, achieveStr);
		request.Send();
	}
	public void testConnectionsNoPing(string url, Hashtable data)
	{
		// Makes the same call as the two-argument testConnections.
		new HttpRequestCall(HttpRequestCall.Method.POST, url, OnTestSuccess, OnTestFail, data);
	}
	private void OnLogIn(HTTPRequest req, HTTPResponse res)
	{
		switch (req.State)
		{
		case HTTPRequestStates.Finished:
			// A finished request with no body counts as a failure and is passed on as null.
			if (res != null && res.Data != null && res.DataAsText != null)
			{
				Hashtable answer = (Hashtable)JSON.JsonDecode(res.DataAsText);
				// A missing error key counts as success; only an explicit true sends the answer to
				// OnLogInFail.
				if (answer[Constants.keyError] == null || !(bool)answer[Constants.keyError])
				{
					OnLogInSuccess(answer);
				}
				else
				{
					OnLogInFail(answer);
				}
			}
			else
			{
				OnLogInFail(null);
			}
			break;
		// Error, abort and both timeouts show the no-connection box; any other state leads to no
		// action.
		case HTTPRequestStates.Error:
			OptionManager.openNoConnectionNoteBox();
			break;
		case HTTPRequestStates.Aborted:
			OptionManager.openNoConnectionNoteBox();
			break;
		case HTTPRequestStates.ConnectionTimedOut:
			OptionManager.openNoConnectionNoteBox();
			break;
		case HTTPRequestStates.TimedOut:
			OptionManager.openNoConnectionNoteBox();
			break;
		}
	}
	private void OnLogInSuccess(Hashtable data)
	{
		// The logged-in flag and the token are stored before the status is read, so both are set
		// even when the status reports wrong credentials. The token is empty when the answer has
		// none.
		GameSettingsManager.setIsLoggedIn(true);
		string token = string.Empty;
		if (data[Constants.keyToken] != null)
		{
			token = data[Constants.keyToken].ToString();
		}
		OptionManager.setToken(token);
		// An absent error key counts as no error, as OnLogIn takes it.
		bool hasError = data[Constants.keyError] != null && (bool)data[Constants.keyError];
		if (!hasError)
		{
			if (data[Constants.keyStatus] != null)
			{
				// Status 1 is success with an empty message, and 2 and 3 pass the server message
				// to their own handlers. Any other value, such as 0 or 4, goes to
				// havenUnlockCourse.
				int status = (int)data[Constants.keyStatus];
				if (status == 1)
				{
					LogInManager.selfRef.logInSuccess(string.Empty);
				}
				else if (status == 2)
				{
					LogInManager.selfRef.wrongUserPass((string)data[Constants.keyMessage]);
				}
				else if (status == 3)
				{
					LogInManager.selfRef.dontHaveCourse((string)data[Constants.keyMessage]);
				}
				else
				{
					LogInManager.selfRef.havenUnlockCourse((string)data[Constants.keyMessage]);
				}
			}
			else
			{
				// Without a status field, the server message is shown through errorMessage.
				LogInManager.selfRef.errorMessage((string)data[Constants.keyMessage]);
			}
		}
		else if (data[Constants.keyMessage] != null)
		{
			LogInManager.selfRef.systemError((string)data[Constants.keyMessage]);
		}
		else
		{
			LogInManager.selfRef.systemError(string.Empty);
		}
	}
	private void OnLogInFail(Hashtable data)
	{
		// The answer is ignored, so the login screen gets the same empty no-response message
		// whether the body was missing or flagged an error.
		LogInManager.selfRef.serverNoResponse(string.Empty);
	}
	private void OnSendRedFlag(HTTPRequest req, HTTPResponse res)
	{
		switch (req.State)
		{
			case HTTPRequestStates.Finished:
				if (res != null && res.Data != null && res.DataAsText != null)
				{
					Hashtable answer = (Hashtable)JSON.JsonDecode(res.DataAsText);
					if (answer[Constants.keyError] == null || !(bool)answer[Constants.keyError])
					{
						OnSendRedFlagSuccess(answer);
					}
					else
					{
						OnSendRedFlagFail(answer);
					}
				}
				else
				{
					OnSendRedFlagFail(null);
				}
				break;
			// Unlike OnLogIn, every state other than Finished opens the no-connection box.
			default:
				OptionManager.openNoConnectionNoteBox();
				break;
		}
	}
	private void OnSendRedFlagSuccess(Hashtable data)
	{
	}
	private void OnSendRedFlagFail(Hashtable data)
	{
	}
	private void OnGameStat(HTTPRequest req, HTTPResponse res)
	{
		switch (req.State)
		{
		case HTTPRequestStates.Finished:
			if (res != null && res.Data != null && res.DataAsText != null)
			{
				Hashtable answer = (Hashtable)JSON.JsonDecode(res.DataAsText);
				if (answer[Constants.keyError] == null || !(bool)answer[Constants.keyError])
				{
					OnGameStatSuccess(answer);
				}
				else
				{
					OnGameStatFail(answer);
				}
			}
			else
			{
				OnGameStatFail(null);
			}
			break;
		default:
			OptionManager.openNoConnectionNoteBox();
			break;
		}
	}
	private void OnGameStatSuccess(Hashtable data)
	{
	}
	private void OnGameStatFail(Hashtable data)
	{
	}
	private void OnSendLogUserData(HTTPRequest req, HTTPResponse res)
	{
		switch (req.State)
		{
			case HTTPRequestStates.Finished:
				if (res != null && res.Data != null && res.DataAsText != null)
				{
					Hashtable answer = (Hashtable)JSON.JsonDecode(res.DataAsText);
					if (answer[Constants.keyError] == null || !(bool)answer[Constants.keyError])
					{
						OnSendLogUserDataSuccess(answer);
					}
					else
					{
						OnSendLogUserDataFail(answer);
					}
				}
				else
				{
					OnSendLogUserDataFail(null);
				}
				break;
			default:
				OptionManager.openNoConnectionNoteBox();
				break;
		}
	}
	private void OnSendLogUserDataSuccess(Hashtable data)
	{
	}
	private void OnSendLogUserDataFail(Hashtable data)
	{
	}
	private void OnTestSuccess(Hashtable data = null)
	{
	}
	private void OnTestFail(Hashtable data = null)
	{
	}
}
