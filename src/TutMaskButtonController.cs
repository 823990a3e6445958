/*
 * On button release, tints the tutorial arrow green; two seconds later, changeToRed sets it back
 * to white.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutMaskButtonController : ButtonController {
	// Use this for initialization
	protected override void Start () {
		base.Start();

		btnHandler.OnDown += delegate {
		};
		btnHandler.OnUp += delegate {
			TutorialManager.selfRef.ARROW.GetComponent<Image>().color	= Color.green;
			// Invoke looks the method up by name, so renaming changeToRed stops the reset without
			// a compile error.
			Invoke("changeToRed",2);
		};
	}

	void changeToRed(){
		TutorialManager.selfRef.ARROW.GetComponent<Image>().color = Color.white;
	}
}
