/*
 * Rebuilds a grid of text cells listing each changed value with its old amount, its new amount and
 * the change, whenever the panel opens. Each call destroys the cells made by the previous call,
 * then instantiates four summaryElement copies per entry into gridObj. The new amount and the
 * difference count up over one second, and the difference is coloured and tagged with an up or
 * down arrow.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SummaryPanelManager : PanelManager {

	public GameObject gridObj;
	public GameObject summaryElement;

	public GameObject GREEN_UP_ARROW_PREFAB;
	public GameObject RED_DOWN_ARROW_PREFAB;
	public Color INCRE_COLOR;
	public Color DECRE_COLOR;

	private List<Text> textBoxes;
	/// <summary>
	/// Every cell made by setUpPanel is kept here so the next call can destroy it; arrows are
	/// children of difference cells and are destroyed with them.
	/// </summary>
	private List<GameObject> textObj;
	/// <summary>
	/// Fills the panel from the change data that SimManager holds when the panel opens.
	/// </summary>
	protected override void initOpenPanel () {
		transform.parent.gameObject.SetActive(true);
		if(textObj == null) {
			textObj = new List<GameObject>();
		}

		setUpPanel(SimManager.selfRef.var._changedData);
	}

	// Use this for incrementing number
	public void setUpPanel(ChangedData pdata) {
		if(textObj == null) {
			textObj = new List<GameObject>();
		}

		// Clear previous stuff
		for(int i = textObj.Count - 1; i >= 0; i--) {
			GameObject cell = textObj[i];
			textObj.RemoveAt(i);
			GameObject.Destroy(cell);
		}

		// Each value list needs at least two entries, old then new, both parsable as int, and each
		// key needs at least one character because the first is dropped for display.
		Dictionary<string, List<string>> changedData = pdata.changedDataList;

		foreach(KeyValuePair<string, List<string>> kvp in changedData) {
			// Make stuff
			GameObject go = GameObject.Instantiate(summaryElement);
			go.transform.SetParent(gridObj.transform, false);
			go.GetComponent<Text>().alignment = TextAnchor.MiddleLeft;
			go.GetComponent<Text>().text = kvp.Key.Substring(1);
			textObj.Add(go);

			go = GameObject.Instantiate(summaryElement);
			go.transform.SetParent(gridObj.transform, false);
			go.GetComponent<Text>().alignment = TextAnchor.MiddleRight;
			go.GetComponent<Text>().text = kvp.Value[0];
			textObj.Add(go);

			go = GameObject.Instantiate(summaryElement);
			go.transform.SetParent(gridObj.transform, false);
			go.GetComponent<Text>().alignment = TextAnchor.MiddleRight;
			go.GetComponent<Text>().text = kvp.Value[1];
			textObj.Add(go);

			GameObject newAmtObj = go;
			// Counts the new-value cell up or down from the old value to the new one over one
			// second; the lambda captures newAmtObj because go is reassigned below. The tween is the
			// cell's, so it ends when a reopening destroys the cell.
			LeanTween.value(newAmtObj, int.Parse(kvp.Value[0]), int.Parse(kvp.Value[1]), 1f)
				.setOnUpdate( (float val) => {
					newAmtObj.GetComponent<Text>().text = "" + (int)val;
				});

			// Old 120 and new 150 give 30, shown counting up from 0; a difference of zero still
			// gets the increase colour and the up arrow.
			int difference = int.Parse(kvp.Value[1]) - int.Parse(kvp.Value[0]);
			go = GameObject.Instantiate(summaryElement);
			go.transform.SetParent(gridObj.transform, false);
			go.GetComponent<Text>().alignment = TextAnchor.MiddleRight;
			Text txt = go.GetComponent<Text>();
			txt.text = "" + difference;

			LeanTween.value(go, 0f, difference, 1f)
				.setOnUpdate( (float val) => {
					txt.text = "" + (int)val;
				});


			GameObject arrow;
			if(difference >= 0) {
				txt.color = INCRE_COLOR;
				arrow = GameObject.Instantiate(GREEN_UP_ARROW_PREFAB);
			} else {
				txt.color = DECRE_COLOR;
				arrow = GameObject.Instantiate(RED_DOWN_ARROW_PREFAB);
			}
			textObj.Add(go);

			arrow.transform.SetParent(go.transform, false);
			RectTransform rt = arrow.GetComponent<RectTransform>();

			rt.anchorMax = new Vector2(0.5f, 0.5f);
			rt.anchorMin = new Vector2(0.5f, 0.5f);
			rt.localPosition = Vector3.zero;

			Vector3 startPos = rt.localPosition;
			// The arrow is centred on its cell, then moved right by half the cell width plus a
			// quarter of its own width: a 100-wide cell and a 20-wide arrow put it at x 55.
			startPos.x += 0.5f * go.GetComponent<RectTransform>().rect.width;
			startPos.x += 0.25f * rt.GetComponent<RectTransform>().rect.width;

			rt.localPosition = startPos;
		}
	}
}
