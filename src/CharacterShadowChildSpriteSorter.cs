using UnityEngine;

public class CharacterShadowChildSpriteSorter : MonoBehaviour {
	public GameObject man;

	SpriteRenderer spriteRenderer;
	SpriteRenderer manSpriteRenderer;

	// Use this for initialization
	void Awake () {
		spriteRenderer = GetComponent<SpriteRenderer> ();
		manSpriteRenderer = man.GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Re-read each frame because the character's order changes with each path segment it
		// takes.
		spriteRenderer.sortingOrder = manSpriteRenderer.sortingOrder - 1;
	}
}
