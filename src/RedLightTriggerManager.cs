/*
 * Collects the PathNode of each direct child of two parent objects. It then turns every civilian
 * node's links into a list of distinct undirected Paths. initNodes must run before initPaths,
 * which reads _allCivNodes. The car path list is only created, empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class RedLightTriggerManager : MonoBehaviour {

	static RedLightTriggerManager _selfRef;

	public GameObject CIV_NODES_PARENT;
	public GameObject CAR_NODES_PARENT;
	List<PathNode> _allCivNodes;
	List<PathNode> _allCarNodes;

	List<Path> _civPaths;
	List<Path> _carPaths;

	public static RedLightTriggerManager selfRef {
		get {
			return _selfRef;
		}
	}

	void initNodes() {
		_allCivNodes = new List<PathNode> ();
		// Only direct children are read, and a child without a PathNode adds null.
		foreach (Transform t in CIV_NODES_PARENT.transform) {
			_allCivNodes.Add (t.GetComponent<PathNode>());
		}

		_allCarNodes = new List<PathNode> ();
		foreach (Transform t in CAR_NODES_PARENT.transform) {
			_allCarNodes.Add (t.GetComponent<PathNode>());
		}
	}

	void initPaths() {
		_civPaths = new List<Path> ();

		for (int i = 0; i < _allCivNodes.Count; i++) {
			PathNode pn1 = _allCivNodes [i];
			for (int j = 0; j < pn1.LINKED_PATHS.Length; j++) {
				Path path = new Path (pn1, pn1.LINKED_PATHS [j].GetComponent<PathNode> ());
				// Path equality ignores direction, so A→B and B→A are stored once.
				if (path.isInList (ref _civPaths) == false) {
					_civPaths.Add (path);

				}
			}
		}

		_carPaths = new List<Path> ();
	}
}
