using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One dialogue box; it shows the dialogues whose ids start with DATA_PREFIX. DialougueManager
/// keeps which dialogue and page it is on.
/// </summary>
public class DialougueBox : MonoBehaviour {
	public string DATA_PREFIX;
	public GameObject MAIN_CONTAINER;
	public Text BOXTEXT;
	public Button NEXTBTN;
	public Button PREVBTN;

	public string currDlogId;
	public int currDlogIx;

	private int _index;
	public int index { get { return _index; } }

	public void setIndex(int ix) {
		_index = ix;
	}

	public void setActiveBox(bool active) {
		MAIN_CONTAINER.SetActive(active);
	}

	public bool isPrevNxtBtnActive() {
		return NEXTBTN.gameObject.activeSelf;
	}

	public void setActivePrevNxtBtn(bool active) {
		NEXTBTN.gameObject.SetActive(active);
		PREVBTN.gameObject.SetActive(active);
	}

	public void setEnableNxtBtn(bool enable, ref Sprite active, ref Sprite inactive) {
		setEnableBtn(NEXTBTN, enable, active, inactive);
	}

	public void setEnablePrevBtn(bool enable, ref Sprite active, ref Sprite inactive) {
		setEnableBtn(PREVBTN, enable, active, inactive);
	}

	// As the main box's buttons: the sprite shows whether the button can be pressed.
	private void setEnableBtn(Button btn, bool enable, Sprite active, Sprite inactive) {
		btn.interactable = enable;
		btn.image.sprite = enable ? active : inactive;
	}
}
