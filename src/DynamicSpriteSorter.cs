/*
 * Adds only an empty per-frame Update.
 */
using UnityEngine;

public class DynamicSpriteSorter : MonoBehaviour {

	void Update () {
	}
}
