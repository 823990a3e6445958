using UnityEngine;
using MaterialKit;


//This entire scene (DebugPhysicalSize) is purely for debugging purposes.
public class DPI : MonoBehaviour {

	public DpCanvasScaler canvas;

	// Use this for initialization
	void Start () {
		string colorString = "cyan";
		string okayNotExact = string.Empty;
		// Screens 5 inches wide or more get an asterisk and orange colour on the scale factor
		// line.
		if (canvas.getPhysicalWidth () >= 5f) {
			colorString = "orange";
			okayNotExact = "*";
		}
		GetComponent<UnityEngine.UI.Text> ().text = "DPI: " + Screen.dpi + "\noldScale:"+(Screen.dpi/canvas.getTargetDPI()).ToString("F3")
			+ "\n<color="+colorString+">ScaleFactor:" + canvas.GetComponent<Canvas>().scaleFactor.ToString("F3")+okayNotExact+"</color>"
			+ "\n<color=yellow>" + 
			"Width:\n"+Screen.width + "px\n"
			+canvas.getPhysicalWidth()+"inches</color>";
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
