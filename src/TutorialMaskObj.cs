/*
 * When enabled with TUTORIAL_TYPE set to hire, gets the hire card from TutorialManager and
 * computes its pixel-aligned rectangle and position against the main canvas. The nil type does
 * nothing on enable.
 */
using UnityEngine;
using UnityEngine.UI; 

public class TutorialMaskObj : MonoBehaviour {

	public enum TutorialType {
		nil,
		hire
	}

	public TutorialType TUTORIAL_TYPE;

	private GameObject[] MASKS;

	void OnEnable() {
		if (TUTORIAL_TYPE == TutorialType.hire) {
			processHireTut();
		}
	}

	void processHireTut() {
		GameObject cardObj = TutorialManager.selfRef.getHireCard();
		Rect cardRect = RectTransformUtility.PixelAdjustRect(cardObj.GetComponent<RectTransform>(), Toolbox.Instance.MAIN_CANVAS);
		Vector2 pixel = RectTransformUtility.PixelAdjustPoint(cardObj.GetComponent<RectTransform>().position, cardObj.GetComponent<RectTransform>(), Toolbox.Instance.MAIN_CANVAS);
	}

}
