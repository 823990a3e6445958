/*
 * Shows one-off tutorial dialogues and a hand pointer for the consumer happiness rating. Each
 * teach method returns early when its flag is already set or its trigger condition fails.
 * Otherwise it starts a dialogue by id through DialougueManager and sets the flag, so each of
 * these dialogues runs at most once per instance. teachConsumerHappiness instead toggles the hand
 * and moves the rating panel on every call.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;

public class TutorialManager2 : MonoBehaviour {

    private static TutorialManager2 _selfRef;

    public GameObject CONSHAPPY_HANDOBJ;
    public Transform HAPPINESS_RATING_PANEL;
    public Transform HAPPINESS_RATING_ANCHOR;
    public Transform HAPPINESS_RATING_ANCHOR_ABOVE_DIALOGUE;

    private readonly string ConsumerHappyTutId = "I0101";
    private readonly int ConsumerHappyTutSeq = 1;

	/// <summary>
	/// Kept only in memory on this component, so a new instance starts with every lesson untaught.
	/// </summary>
	private bool alreadyTeachSurveyInside = false;
	private bool alreadyTeachSurveyOutside = false;
	private bool alreadyTeachNewPriceStrat = false;
	private bool alreadyTeachConsumerNotHappy = false;

	private readonly string TeachSurveyInsideId = "I(survey_panel_inside_tut)";
    private readonly string TeachSurveyOutsideId = "I(survey_panel_outside_tut)";

    private readonly string firstDegName = "1st Degree";
    private readonly string secondDegName = "2nd Degree";
    private readonly string thirdDegName = "3rd Degree";

    private readonly string TeachNewPriceStratId = "I(new_pricing_tut)";

    private readonly string firstDegCat = "Degree1";
    private readonly string secondDegCat = "Degree2";
    private readonly string thirdDegCat = "Degree3";

    private readonly string TeachConsumerNotHappyId = "I(consumer_not_happy_tut)";


    public static TutorialManager2 selfRef
    {
        get { return _selfRef; }
    }

    public void teachConsumerHappiness(string dlogid, int seq)
    {
        // Without a hand object nothing changes, including the rating panel's parent.
        if (CONSHAPPY_HANDOBJ == null) { return; }

        // Only dialogue "I0101" at sequence 1 shows the hand and lifts the panel above the
        // dialogue; any other id or step hides the hand and puts the panel back under its normal
        // anchor.
        if(dlogid == ConsumerHappyTutId && seq == ConsumerHappyTutSeq)
        {
            CONSHAPPY_HANDOBJ.SetActive(true);
            HAPPINESS_RATING_PANEL.SetParent(HAPPINESS_RATING_ANCHOR_ABOVE_DIALOGUE);
            CONSHAPPY_HANDOBJ.GetComponent<Animator>().SetTrigger("TutorialHandNE");
        }else
        {
            CONSHAPPY_HANDOBJ.SetActive(false);
            HAPPINESS_RATING_PANEL.SetParent(HAPPINESS_RATING_ANCHOR);
        }
    }

	public void teachSurveyInside()
	{
		if(alreadyTeachSurveyInside) { return; }
        // The flag stays false while not simulating, so a later call can still teach.
        if (!SimManager.selfRef.var._isSimulating) { return; }
       
        DialougueManager.selfRef.startDLog(TeachSurveyInsideId, true, true);
		alreadyTeachSurveyInside = true;
	}

	public void teachSurveyOutside()
	{
		if(alreadyTeachSurveyOutside ) { return; }
		// Teaches when any of the three cards has been used exactly once; each key must already
		// exist in _cardUseCount because the indexer is read directly.
		if (ActionsManager.selfRef.var._cardUseCount["Survey"]!= 1
			&& ActionsManager.selfRef.var._cardUseCount["Online"] != 1
			&& ActionsManager.selfRef.var._cardUseCount["Outsource"] != 1) { return; }
		
		DialougueManager.selfRef.startDLog(TeachSurveyOutsideId, true, true);
		alreadyTeachSurveyOutside = true;
	}

	public void teachNewPriceStrat()
	{
		if(alreadyTeachNewPriceStrat) { return; }
		// Compares the recorded last played action name against the three degree names.
		if (SimManager.selfRef.var._previousData.actionPlayed != firstDegName
			&& SimManager.selfRef.var._previousData.actionPlayed != secondDegName
            && SimManager.selfRef.var._previousData.actionPlayed != thirdDegName)
        { return; }

		DialougueManager.selfRef.startDLog(TeachNewPriceStratId, true, true);
		alreadyTeachNewPriceStrat = true;
	}

	public void teachConsumerNotHappy()
	{
		// Checked first so the category checks never run without a last action.
		if(ActionsManager.selfRef.getLastAction() == null) { return; }
		if (alreadyTeachConsumerNotHappy ) { return; }
		if (!ActionsManager.selfRef.isPreviousActionOfCat(firstDegCat) 
			&& !ActionsManager.selfRef.isPreviousActionOfCat(secondDegCat)
			&& !ActionsManager.selfRef.isPreviousActionOfCat(thirdDegCat)) { return; }
		
		DialougueManager.selfRef.startDLog(TeachConsumerNotHappyId, true, true);
		alreadyTeachConsumerNotHappy = true;
	}

    public void Initialize()
    {
        // Unlike the other Initialize methods here, no Toolbox check guards this assignment.
        _selfRef = this;
    }
}
