/*
 * Moves the camera and starts in-world effects when a feedback step appears. On enable it picks a
 * focus object by feedbackType and schedules the matching action half a second later: expanding a
 * store, opening the next store, or spawning a barista, researcher or negotiator at the Pos1
 * child. Over that same half second it tweens the main camera's x and y to the focus. On disable,
 * three of the types snap the camera back to store 0.
 */
using UnityEngine;

/// <summary>
/// Does everything in-game when feedback appears.
/// Does things for the camera like moving it to the spot the feedback is about.
/// </summary>
public class NonCanvasFeedbackObj : MonoBehaviour {

	public FeedbackObj.FeedbackType feedbackType;


	void OnEnable() {

		// Store 0 is the default focus. Types without a branch below, such as UI, promote or
		// signdeal, keep the camera on it.
		var storeIx = 0;
		var storeObj = StoreManager.selfRef.getStore(storeIx).gameObject;
		// The camera tween and the delayed actions share this delay, so each action fires as the
		// camera arrives.
		float actionDelay = 0.5f;

		if (feedbackType == FeedbackObj.FeedbackType.expandstore) {
			//first move the cam, then expand
			var storeToPutCamAt = StoreManager.selfRef.getStore(storeIx);
			storeToPutCamAt.expandStoreAfterDelay(actionDelay);
		} else if (feedbackType == FeedbackObj.FeedbackType.opennewstore) {
			var nextUnopenStore = StoreManager.selfRef.getNextUnopenStore();
			// If getNextUnopenStore returns null, nothing opens and the camera stays aimed at
			// store 0.
			if (nextUnopenStore != null) {
				nextUnopenStore.GetComponent<StoreObj>().setActiveAfterDelay(actionDelay);
				nextUnopenStore.GetComponent<StoreObj>().startUp();
				storeObj = nextUnopenStore;
			}
		}  else if (feedbackType == FeedbackObj.FeedbackType.hire) {
            // FindChild searches only direct children, so this object needs a child named Pos1.
            // The camera centres there and spawnBarista places the new barista at the same point.
            storeObj = transform.FindChild("Pos1").gameObject;
			//then emit barista
			Invoke("spawnBarista",actionDelay);
        }else if (feedbackType == FeedbackObj.FeedbackType.research) {
            storeObj = transform.FindChild("Pos1").gameObject;
            Invoke("spawnResearcher",actionDelay);
        }else if (feedbackType == FeedbackObj.FeedbackType.negotiate) {
            // The camera focuses on the first farm in farmListObj, while the negotiator itself
            // appears at Pos1.
            storeObj = CivilianManager.farmListObj[0];
            Invoke("spawnNegotiator",actionDelay);
        }

        // Only x and y are changed, so the camera keeps its depth.
        var targetPos = Camera.main.transform.position;
        targetPos.x = storeObj.transform.position.x;
        targetPos.y = storeObj.transform.position.y;
        LeanTween.moveX(Camera.main.gameObject,targetPos.x,actionDelay);
        LeanTween.moveY(Camera.main.gameObject,targetPos.y,actionDelay);

	}

    void OnDisable() {
        // expandstore and hire are not listed, so for them the camera stays where the tween left
        // it.
        if (feedbackType == FeedbackObj.FeedbackType.opennewstore || 
            feedbackType == FeedbackObj.FeedbackType.research || 
            feedbackType == FeedbackObj.FeedbackType.negotiate) {
            var storeIx = 0;
            var storeObj = StoreManager.selfRef.getStore(storeIx).gameObject;
            var targetPos = Camera.main.transform.position;
            targetPos.x = storeObj.transform.position.x;
            targetPos.y = storeObj.transform.position.y;
            // The position is set directly rather than tweened, so the camera jumps back at once.
            Camera.main.transform.position = targetPos;
        }
    }

    public void spawnBarista() {
        // The integer overload of Random.Range excludes its upper bound, so any index into
        // BARISTA_PREFABS can be picked; the array must not be empty.
        var randBariPrefabIx = Random.Range(0,CivilianManager.selfRef.BARISTA_PREFABS.Length);
        var bariObj = CivilianManager.selfRef.BARISTA_PREFABS[randBariPrefabIx];
        var newBariObj = Instantiate(bariObj);
        newBariObj.transform.position = transform.FindChild("Pos1").transform.position;

        var civilian = newBariObj.GetComponentInChildren<CivilianObj>();
        civilian.isSpecialCiv = true;
        civilian.doHireAction(0,this.gameObject);
    }

    public void spawnResearcher() {
        // The researcher prefab is chosen by CivilianManager's researcherIx and is not random.
        var researcherObj = CivilianManager.selfRef.CIVILIAN_PREFABS[CivilianManager.selfRef.researcherIx];
        var newResearcher = Instantiate(researcherObj);

        var targetPos = transform.FindChild("Pos1").transform.position;
        newResearcher.transform.position = targetPos;

        var civilian = newResearcher.GetComponentInChildren<CivilianObj>();
        civilian.isSpecialCiv = true;
        civilian.doResearchAction();
    }

    public void spawnNegotiator() {
        var negotiatorObj = CivilianManager.selfRef.CIVILIAN_PREFABS[CivilianManager.selfRef.workingMaleIx];
        var newNegotiator = Instantiate(negotiatorObj);

        var targetPos = transform.FindChild("Pos1").transform.position;
        newNegotiator.transform.position = targetPos;

        var civilian = newNegotiator.GetComponentInChildren<CivilianObj>();
        civilian.isSpecialCiv = true;
        civilian.doNegotiateAction();
    }

}
