/*
 * Holds the board header text and container; startUp registers the instance returned by selfRef.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoardBoxObj : MonoBehaviour {
	private static BoardBoxObj _selfRef;

    public Text BOARD_HEADER_TEXT;
	public GameObject BOARD_BOX_CONTAINER;

	public static BoardBoxObj selfRef{
		get{
			return _selfRef;
		}
	}

    public void startUp()
    {
		_selfRef = this;
    }
}
