/*
 * Copies a character sprite's sorting order plus one onto a particle renderer every frame. init
 * must run before the first Update.
 */
using UnityEngine;

public class CharacterParticleChildSpriteSorter : MonoBehaviour {

	public GameObject man;
	Renderer particleRenderer;
	SpriteRenderer manSpriteRenderer;
	public void init(GameObject man) {
		this.man = man;
		particleRenderer = GetComponent<ParticleSystem> ().GetComponent<Renderer>();
		manSpriteRenderer = man.GetComponent<SpriteRenderer> ();
	}

	void Update() {
		particleRenderer.sortingOrder = manSpriteRenderer.sortingOrder+1;
	}
}
