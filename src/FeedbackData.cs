/*
 * Keeps a static map from each child's FeedbackController actionName to that child, built in Awake
 * with every child hidden. activateFeedBackObj shows the mapped child, which starts its sequence.
 * feedbackForActionIsDone hides the finished child and tells SimManager the feedback is over. An
 * unmapped action reports completion at once.
 */
using UnityEngine;
using System.Collections.Generic;


public class FeedbackData : MonoBehaviour {

    static Dictionary<string, GameObject> feedbackObjs;

    // Use this for initialization
    void Awake () {
        init();
	}

    void Start () {

    }

    void Update () {

    }


    void init() {
        // The static map is rebuilt whenever an instance wakes, replacing any earlier one.
        feedbackObjs = new Dictionary<string, GameObject>();
        foreach (Transform child in transform) {
            var childCtrl = child.GetComponent<FeedbackController>();
            // Dictionary.Add throws on a repeated key, so every child needs a FeedbackController
            // with its own actionName.
            feedbackObjs.Add(childCtrl.actionName, child.gameObject);
            child.gameObject.SetActive(false);
        }
    }

    public static void activateFeedBackObj(string actionName) {
        GameObject feedbackObj;
        if(feedbackObjs.TryGetValue(actionName,out feedbackObj)) feedbackObj.SetActive(true);
        else SimManager.selfRef.feedbackForActionIsDone(); //no feedback for action, just tell everyone we're done
    }

    public static void feedbackForActionIsDone(GameObject lastobj) {
        lastobj.SetActive(false);
        SimManager.selfRef.feedbackForActionIsDone();
    }

}
