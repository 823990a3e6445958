/*
 * Plays a feedback sequence one child at a time. Enabling it resets the cursor and shows the first
 * child, each childIsDone call shows the next, and when no children are left FeedbackData hides
 * this object and reports completion to SimManager.
 */
using UnityEngine;

public class FeedbackController : MonoBehaviour {

    public string actionName;
    /// <summary>
    /// Index of the next child to show; after the first child appears it is 1.
    /// </summary>
    int currChildIx = 0;

    void OnEnable() {
        currChildIx = 0;
        if (transform.childCount > 0) {
            //Enable the first child
            getChildOfSiblingIndex(currChildIx).SetActive(true);
            currChildIx++;
        }else{
            // With no children, the sequence finishes as soon as it is enabled.
            FeedbackData.feedbackForActionIsDone(this.gameObject);
        }
    }

    public void childIsDone() {
        enableNxtChild();
    }

    void enableNxtChild() {
        // Children shown earlier stay active; the sequence ends only when the cursor reaches
        // childCount.
        if (transform.childCount > currChildIx) {
            transform.GetChild(currChildIx).gameObject.SetActive(true);
            currChildIx++;
        }else{
            FeedbackData.feedbackForActionIsDone(this.gameObject);
        }
    }

    /// <summary>
    /// Scans the direct children for the one at sibling index ix, which for 0 is the first child,
    /// and returns null if none matches.
    /// </summary>
    GameObject getChildOfSiblingIndex(int ix) {
        foreach (Transform child in transform) {
            if (child.GetSiblingIndex() == ix)
                return child.gameObject;
        }

        return null;
    }


}
