using UnityEngine;

/// <summary>
/// Holds the cost text object of one action card, assigned in the editor.
/// </summary>
public class ActionCostsObj : MonoBehaviour {
	public GameObject ACTION_COSTS_TEXT;
}
