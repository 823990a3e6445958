/*
 * Rebuilds a grid of demographic data on each enable: it removes the old cells, then adds nine
 * text cells per entry of DemographicManager's list, in row order.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DevPanel2 : MonoBehaviour {

	public GameObject GRID_PARENT;
	public GameObject GRID_ELEMENT;


	// Use this for initialization
	void OnEnable () {
		List<GameObject> children = new List<GameObject>();
		foreach (Transform childTransform in GRID_PARENT.transform) {
			children.Add(childTransform.gameObject);
		}
		// Destroy takes effect at the end of the frame, so the old cells stay in the hierarchy
		// until then, alongside the new ones.
		for (int i = children.Count -1; i >= 0; i--) {
			Destroy(children[i]);
		}

		List<DemographicObj> demoList = DemographicManager.selfRef.demoList;
		GameObject child;
		// Each entry's cells are its index, loyalty times customers, price, loyalty, customers,
		// population, ageGroup, district and time. For the rows to line up, the grid must place
		// nine cells per row.
		for (int i=0; i<demoList.Count; i++) {
			DemographicObj demo = demoList[i];
			child = Instantiate(GRID_ELEMENT);
			child.GetComponent<Text>().text = i + "";
			// Passing false keeps the prefab's local layout instead of its world position.
			child.transform.SetParent(GRID_PARENT.transform, false);

			child = Instantiate(GRID_ELEMENT);
			// For example, loyalty 2 and customers 30 show as 60.
			child.GetComponent<Text>().text = (demo.loyalty * demo.customers) + "";
			child.transform.SetParent(GRID_PARENT.transform, false);

			child = Instantiate(GRID_ELEMENT);
			child.GetComponent<Text>().text = demo.price + "";
			child.transform.SetParent(GRID_PARENT.transform, false);

			child = Instantiate(GRID_ELEMENT);
			child.GetComponent<Text>().text = demo.loyalty + "";
			child.transform.SetParent(GRID_PARENT.transform, false);

			child = Instantiate(GRID_ELEMENT);
			child.GetComponent<Text>().text = demo.customers + "";
			child.transform.SetParent(GRID_PARENT.transform, false);

			child = Instantiate(GRID_ELEMENT);
			child.GetComponent<Text>().text = demo.population + "";
			child.transform.SetParent(GRID_PARENT.transform, false);

			child = Instantiate(GRID_ELEMENT);
			child.GetComponent<Text>().text = demo.ageGroup + "";
			child.transform.SetParent(GRID_PARENT.transform, false);

			child = Instantiate(GRID_ELEMENT);
			child.GetComponent<Text>().text = demo.district + "";
			child.transform.SetParent(GRID_PARENT.transform, false);

			child = Instantiate(GRID_ELEMENT);
			child.GetComponent<Text>().text = demo.time + "";
			child.transform.SetParent(GRID_PARENT.transform, false);
		}
	}

}
