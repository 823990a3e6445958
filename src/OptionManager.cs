/*
 * Keeps one scene-persistent OptionManager reachable through static members, along with static
 * game-wide values for the stage, the token and the guest flag. On request, it spawns the
 * no-connection note box under the canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionManager : MonoBehaviour {
    #region Fields
    private static OptionManager _selfRef;
    public GameObject NO_CONNECTION_NOTE_BOX;
    public RectTransform CANVAS;

    public static OptionManager selfRef { get { return _selfRef; } }

    public static int stage;

    static string _token;

    public static string token {
        get {
            return _token;
        }
    }
    public static bool _signInGuest;

    #endregion

    #region Functional

    public static void setToken(string newToken) {
        _token = newToken;
    }

    // Use this for initialization
    void Awake () {
        _selfRef = this;
        DontDestroyOnLoad(this);
        _signInGuest = false;
	}

    public static void openNoConnectionNoteBox () {
        // If no OptionManager has run Awake yet, there is no prefab or canvas to use, so nothing
        // is spawned.
        if (_selfRef == null) {
            return;
        }
        GameObject instance = Instantiate(selfRef.NO_CONNECTION_NOTE_BOX);
        // Passing false keeps the prefab's own local layout instead of its world position.
        instance.transform.SetParent(_selfRef.CANVAS, false);
    }

    #endregion
}
