using UnityEngine;

public class DisableSpriteRendererOnStart : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Hides the sprite at runtime and removes this script, so it runs once per object.
		GetComponent<SpriteRenderer> ().enabled = false;
		Destroy (this);
	}
}
