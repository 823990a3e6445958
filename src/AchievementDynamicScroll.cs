/*
 * Once at start, lowers this object's bottom edge so its rect spans every child of the item grid
 * plus three quarters of a cell.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementDynamicScroll : MonoBehaviour {
	public RectTransform itemParent;

	public RectTransform mask;
	// Use this for initialization
	void Start () {
		int numItems = itemParent.gameObject.transform.childCount;

		GridLayoutGroup gridGroup = itemParent.GetComponent<GridLayoutGroup>();

		// With a mask height of 400, 5 items and a cell height of 100: 400 − 500 − 75 = −175, so
		// the bottom edge is offset 175 below its anchor.
		float bottomOffset = mask.sizeDelta.y + -numItems*gridGroup.cellSize.y + -gridGroup.cellSize.y*0.75f;

		RectTransform maskTransform = this.GetComponent<RectTransform>();

		maskTransform.offsetMin = new Vector2 (maskTransform.offsetMin.x,bottomOffset);

	}
	
	// Update is called once per frame
	void Update () {
	}
}
