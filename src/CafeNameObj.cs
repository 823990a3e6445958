using UnityEngine;

public class CafeNameObj : MonoBehaviour {

	public GameObject CAFE;				//Game object whose position is referenced during distance calculation.
	public GameObject CAFE_NAME_BG;		//For reference: No need touch. Assigned in Inspector
	public GameObject UPWARD_GLOW;
	public TextMesh CAFE_NAME_TEXT_MESH;//For reference: No need touch. Assigned in Inspector
	public float distanceLimit = 2f;	//Radial distance from the Cafe Gameobject. Within this distance, the cafe name appears
	public bool isOpen;					//Toggle switch 

	float distToCam;
	public int cafeID;

	// Use this for initialization
	void Start () {
		if (CAFE == null) {
			print ("Warning: Cafe gameObject not assigned, fallback to using nametext's position");
			CAFE = this.gameObject;
		}
	}

	// Update is called once per frame
	void Update () {
		// Only x and y count, so the camera's depth offset does not push every café out of range.
		distToCam = Vector2.Distance (Camera.main.transform.position, CAFE.transform.position);
		// isOpen makes each trigger fire once per crossing instead of every frame.
		if (isOpen == false) {
			if (distToCam <= distanceLimit) {
				isOpen = true;
				CAFE_NAME_BG.GetComponent<Animator> ().SetTrigger ("OpenCafeName");
				CAFE_NAME_BG.SetActive (true);
			}
		} else {
			if (distToCam > distanceLimit) {
				isOpen = false;
				CAFE_NAME_BG.GetComponent<Animator>().SetTrigger ("CloseCafeName");
			}
		}
	}
}
