/*
 * On Start it sets the CanvasScaler's width/height match from the main camera's aspect ratio and
 * can show the result in a debug Text. It runs only from Start, so later aspect changes are not
 * applied.
 */
using UnityEngine;
using UnityEngine.UI;

//This script helps to balance out aspect ratios of canvases

[ExecuteInEditMode]
public class AspectRatioCanvasScaler : MonoBehaviour {
	CanvasScaler canvasScaler;

	[Tooltip("Optional debug text")]
	public Text debugText;


	// Use this for initialization
	void Start () {
		canvasScaler = GetComponent<CanvasScaler> ();
		scaleByAspectRatio ();
	}

	void scaleByAspectRatio() {
		// Aspects of 1.6 or wider match width (0). Narrower ones, such as 4:3 at 1.333, match
		// height (1).
		if (Camera.main.aspect >= 16f/10f) {
			canvasScaler.matchWidthOrHeight = 0;
		} else {
			canvasScaler.matchWidthOrHeight = 1;
		}

		if (debugText != null) {
			debugText.text = "<color=cyan>Aspect: " + (Camera.main.aspect).ToString ("F6")+" </color>"+"\n<color=yellow>WidthMatchFactor:" + (1 - canvasScaler.matchWidthOrHeight) + "\nHeightMatchFactor:" + canvasScaler.matchWidthOrHeight + " </color>";
		}
	}
}
