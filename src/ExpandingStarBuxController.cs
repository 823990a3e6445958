/*
 * Holds one public method whose body is empty, so calling it does nothing.
 */
using UnityEngine;

public class ExpandingStarBuxController : MonoBehaviour {

	public void finishExpand1To2() {
	}

}
