/*
 * Shows timed feedback for one step of a FeedbackController sequence. When enabled it becomes
 * activeFeedbackObj and may show a companion non-canvas object. If CHECK_ASSESSMENT is set, it
 * picks positive or negative visuals and sound from ActionsManager's assessment of the last
 * action. After duration seconds it finishes through objIsDoneWithFeedback, which hides it and
 * advances the parent FeedbackController. For an assessment of 1 or 2 it instead calls
 * openHintIfNeedI and waits for hintIsDone.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Used after a chosen action from hand.
/// </summary>
public class FeedbackObj : MonoBehaviour {
	public enum FeedbackType {
		UI,

		noncanvas,
		hire,
		expandstore,
		opennewstore,
        research,
        signdeal,
        promote,
        negotiate
	}

	/// <summary>
	/// Points at the enabled instance; OnEnable sets it and OnDisable clears it, so it is null
	/// while no feedback is showing.
	/// </summary>
	public static FeedbackObj activeFeedbackObj;
	public float duration;
	int order;
	public FeedbackType feedbackType;
	public bool useNonCanvasObj;
	public GameObject nonCanvasObj;
	// Feedback for actions or something
	public bool CHECK_ASSESSMENT;
	public GameObject POSITIVE_FEEDBACK;
	public GameObject NEGATIVE_FEEDBACK;

    /// <summary>
    /// Action name and wrong count saved for the hint path, because Invoke can only call a method
    /// with no parameters.
    /// </summary>
    string currActionId;
    int actionWrongTimes = 0;

    #region Unity Event Functions

	public void setOrder(int newOrder) {
		order = newOrder;
	}

	/// <summary>
	/// Lets the companion non-canvas object end this step early through the same finish path as the
	/// timer.
	/// </summary>
	public void nonCanvasObjIsDone() {
		objIsDoneWithFeedback();
	}

	void OnEnable () {
		activeFeedbackObj = this;

		if (useNonCanvasObj) {
			nonCanvasObj.SetActive(true);
		}

		if (CHECK_ASSESSMENT) {
			string actName = ActionsManager.selfRef.getLastAction().actionName;
			int assessment = ActionsManager.selfRef.returnActionAssessment(actName);
			//0 = positive, 1+ = negative
			if (assessment == 0) {
				POSITIVE_FEEDBACK.SetActive(true);
				if (NEGATIVE_FEEDBACK != null)
					NEGATIVE_FEEDBACK.SetActive(false);

                //play positive sound
                AudioPlayer.PlaySound(AudioPlayer.POSITIVE_FB_SND);

				// Invoke finds the method by its name string, so the name must match
				// objIsDoneWithFeedback exactly.
				Invoke("objIsDoneWithFeedback", duration);
            }
			else {
				// With no negative object assigned, a wrong answer still shows the positive
				// object.
				if (NEGATIVE_FEEDBACK != null) {
					POSITIVE_FEEDBACK.SetActive(false);
					NEGATIVE_FEEDBACK.SetActive(true);
				}
				else {
					POSITIVE_FEEDBACK.SetActive(true);
				}

                //play negative sound
                AudioPlayer.PlaySound(AudioPlayer.NEGATIVE_FB_SND);

                // Assessment 3 or more ends after duration like a right answer. For example,
                // assessment 2 saves actName and 2, and after duration openHintIfNeedI shows the
                // second hint for that action.
                if (assessment > 2)
    				Invoke("objIsDoneWithFeedback", duration);
                else {
                    currActionId = actName;
                    actionWrongTimes = assessment;
                    // This path does not call objIsDoneWithFeedback itself; the step stays open
                    // until hintIsDone is called (at once where no hint dialogue opens).
                    Invoke("openHintIfNeedI", duration);
                }
            }
		}
        else {
            Invoke("objIsDoneWithFeedback", duration);
        }
	}

    public void hintIsDone() {
        objIsDoneWithFeedback();
    }

	/// <summary>
	/// Order matters. Hiding first runs OnDisable, which clears activeFeedbackObj. Only then does
	/// the parent enable its next child, whose OnEnable sets activeFeedbackObj again without being
	/// overwritten.
	/// </summary>
	void objIsDoneWithFeedback() {
		if (useNonCanvasObj) {
			nonCanvasObj.SetActive(false);
		}

        this.gameObject.SetActive(false);

        if (ResearchCounterHandler.selfRef.isInResearch) {
            ResearchCounterHandler.showResearchParticles();
        }

		// The parent must carry a FeedbackController.
		transform.parent.GetComponent<FeedbackController>().childIsDone();
	}
    #endregion

	/// <summary>
	/// Chooses a hint dialogue by stage, action name and wrong count. Stage 1 has hints only for
	/// Flyers and Hire. Other stages cover Price Haggling, Online E-Commerce and Increase Price in
	/// Finance Dist. Any other action, or a count of 0, opens nothing here.
	/// </summary>
	void openHintIfNeed(string actionName, int times) {
        if (times > 2)
                return;

        // Stage 1 is checked exactly; every other stage value uses the second set of actions.
        if (SimManager.selfRef.var._stage == 1) {
            if (actionName.Equals("Flyers")) {
                if (times == 1) {
                    SimManager.selfRef.startInfoDialougue("promoteWrong1");
                }else if (times == 2) {
                    SimManager.selfRef.startInfoDialougue("promoteWrong2");
                }
            }
            else if (actionName.Equals("Hire")) {
                if (times == 1) {
                    SimManager.selfRef.startInfoDialougue("hireWrong1");
                }else if (times == 2) {
                    SimManager.selfRef.startInfoDialougue("hireWrong2");
                }
            }
        }else {
            if (actionName.Equals("Price Haggling")) {
                if (times == 1) {
                    SimManager.selfRef.startInfoDialougue("haggleWrong1");
                }else if (times == 2) {
                    SimManager.selfRef.startInfoDialougue("haggleWrong2");
                }
            }else if (actionName.Equals("Online E-Commerce")) {
                if (times == 1) {
                    SimManager.selfRef.startInfoDialougue("onlineWrong1");
                }else if (times == 2) {
                    SimManager.selfRef.startInfoDialougue("onlineWrong2");
                }
            }else if (actionName.Equals("Increase Price in Finance Dist")) {
                if (times == 1) {
                    SimManager.selfRef.startInfoDialougue("increPriceWrong");
                }else {
                    hintIsDone();
                }
            }
        }
	}

    /// <summary>
    /// Wrapper with no parameters so Invoke can pass the saved action and count to openHintIfNeed.
    /// </summary>
    void openHintIfNeedI() {
        openHintIfNeed(currActionId,actionWrongTimes);
    }

    void OnDisable() {
        activeFeedbackObj = null;
    }
}
