using UnityEngine;

public class FlashingEffect : MonoBehaviour {

	public bool startAnim;
	float elapsed;
	bool isWhite;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (startAnim) {
			elapsed += Time.deltaTime;
			// Toggles isWhite every 0.1 s while startAnim is set; nothing here reads isWhite.
			if(elapsed >= 0.1f) {
				elapsed = 0;
				isWhite = !isWhite;
			}
		}
	}
}
