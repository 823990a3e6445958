using UnityEngine;

public class ForceAwake : MonoBehaviour {

	public GameObject[] objs;

	/// <summary>
	/// Switching each object on and back off runs its Awake, and any OnEnable, while it is still
	/// left hidden.
	/// </summary>
	void Awake() {
		for (int i=0; i<objs.Length; i++) {
			objs[i].SetActive(true);
			objs[i].SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
