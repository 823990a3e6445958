/*
 * Holds references to an action's title text object and info button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionTitleObj : MonoBehaviour {
	public GameObject ACTION_TITLE_TEXT;
    public GameObject ACTION_INFO_BTN;
}
