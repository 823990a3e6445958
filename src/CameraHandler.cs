/*
 * A component with an empty Start, so it adds no behaviour to its GameObject.
 */
using UnityEngine;

public class CameraHandler : MonoBehaviour {
	
	void Start () {
	}
	
}
