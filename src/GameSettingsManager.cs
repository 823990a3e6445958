using UnityEngine;

/// <summary>
/// This class purpose is to establish attributes of the game as a whole
/// Example: username, isLoggedIn, isContinue etc
/// </summary>
public class GameSettingsManager
{
    /// <summary>
    /// Stays null until setUsername is called.
    /// </summary>
    private static string _username = null;
    public static bool isContinue;
    private static bool _isLoggedIn;

    public static string username {
        get { return _username; }
    }

    public static bool isLoggedIn {
        get { return _isLoggedIn; }
    }

    public static void setUsername(string user) {
        _username = user;
    }

    public static void setIsLoggedIn(bool isUserLoggedIn) {
        _isLoggedIn = isUserLoggedIn;
    }
}
