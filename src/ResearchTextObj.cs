using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cycles "RESEARCHING" with one to three dots, one step per second, then repeats.
/// </summary>
public class ResearchTextObj : MonoBehaviour {
  private float elapsed;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
    elapsed += Time.deltaTime;
    if (elapsed >= 1f){
      GetComponent<Text>().text = "RESEARCHING.";
    }

    if (elapsed >= 2f){
      GetComponent<Text>().text = "RESEARCHING..";
    }

    // Resetting to zero at three seconds keeps the three dots until the one-dot step a second
    // later.
    if (elapsed >= 3f){
      GetComponent<Text>().text = "RESEARCHING...";
      elapsed = 0f;
    }
	}

  /// <summary>
  /// Restarts the cycle from the bare word each time the object is shown.
  /// </summary>
  void OnEnable(){
    elapsed = 0f;
    GetComponent<Text>().text = "RESEARCHING";
  }
}
