using UnityEngine;

public class ParticleAnimationController : MonoBehaviour {

	public float normalizedStartTime = 0.5f;

	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// Restarts the current state of layer 0 at normalizedStartTime each time the object is
	/// enabled; 0.5 starts halfway through the clip.
	/// </summary>
	void OnEnable () {
		int animStateHash = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).fullPathHash;
		GetComponent<Animator>().Play(animStateHash, -1, normalizedStartTime);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
