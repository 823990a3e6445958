using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup telling why a card cannot be played; MainPanelManager shows it after setUp.
/// </summary>
public class AckUnuseable : MonoBehaviour {
	public Text ACK_TEXT;

	public void setUp(string message) {
		ACK_TEXT.text = message;
	}
}
