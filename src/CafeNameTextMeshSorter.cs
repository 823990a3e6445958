using UnityEngine;

public class CafeNameTextMeshSorter : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Moves the text mesh into the UI sorting layer so it draws above the world sprites.
		GetComponent<MeshRenderer> ().sortingLayerName = "CanvasUI";
	}
}
