/*
 * Shows a message on a panel, then fades its CanvasGroup out and deactivates it. The static
 * displayText goes through selfRef, so it needs Start to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugPanel : MonoBehaviour
{
	public static DebugPanel selfRef;
	public GameObject debugPanel;
	public Text debugText;

	// Start is called before the first frame update
	void Start()
	{
		selfRef = this;
	}

	void Update()
	{
		if (debugPanel.activeSelf && debugPanel.GetComponent<CanvasGroup>().alpha > 0.0f)
		{
			// Alpha drops by half the frame time each frame, so it goes from 1 to 0 in about 2
			// seconds.
			debugPanel.GetComponent<CanvasGroup>().alpha -= Time.deltaTime / 2.0f;
			if (debugPanel.GetComponent<CanvasGroup>().alpha <= 0.0f)
			{
				debugPanel.SetActive(false);
			}
		}
	}

	static public void displayText(string text)
	{
		selfRef.displayMyText(text);
	}

	void displayMyText(string debugString)
	{
		debugPanel.SetActive(true);
		debugPanel.GetComponent<CanvasGroup>().alpha = 1.0f;
		debugText.text = debugString;
	}
}
