using UnityEngine;

/// <summary>
/// This script is attached to a dummy asset per lesson to help the devs to quickly tell what asset is used in what lesson.
/// </summary>
public class LessonAssetObj : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
