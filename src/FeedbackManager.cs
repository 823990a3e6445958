/*
 * Holds scene references for a feedback overlay in static fields, so any code can show or hide it
 * without holding the component. Awake copies the objects set in the inspector into those statics,
 * so the static show and stop methods depend on Awake having run first. The full-screen path
 * toggles only the overlay objects, while stopFeedback also switches the main camera back on and
 * the feedback camera off. A separate pair of string builders turns a signed stat change into a
 * one-line summary, and money changes are worded the opposite way to other stats.
 */
using System.Collections.Generic;
using UnityEngine;

public class FeedbackManager : MonoBehaviour
{
    public Transform feedbackPos;
    public GameObject mainFeedbackObj;
    private static GameObject _mainFeedbackObj;
    public GameObject mainCameraObj;
    private static GameObject _mainCameraObj;
    public GameObject feedbackCameraObj;
    private static GameObject _feedbackCameraObj;
    public GameObject normalFeedbackObj;
    public GameObject fullScreenFeedbackObj;
    public GameObject feedbackName;
    public GameObject feedbackAck;
    private static UnityEngine.Transform _feedbackPos = null;
    private static GameObject _normalFeedbackObj;
    private static GameObject _fullScreenFeedbackObj;
    private static GameObject currFeedbackObj;
    private static GameObject _feedbackName;
    private static GameObject _feedbackAck;
    public GameObject feedbackUIObj;
    private static GameObject _feedbackUIObj;
    /// <summary>
    /// This is the component's own copy of the actions for the current feedback round.
    /// setUpListForNewFeedback refills it and resets actionCurrIndex to 0 at the same time.
    /// </summary>
    private static List<ActionPropertiesMonoB> actionList;
    private static int actionCurrIndex;
    private static bool isInFeedbackMode;

    /// <summary>
    /// Each Awake overwrites the shared statics, so if there are several instances, the last one to
    /// wake supplies the objects.
    /// </summary>
    private void Awake() {
        actionList = new List<ActionPropertiesMonoB>();
        _mainFeedbackObj = mainFeedbackObj;
        _mainCameraObj = mainCameraObj;
        _normalFeedbackObj = normalFeedbackObj;
        _fullScreenFeedbackObj = fullScreenFeedbackObj;
        _feedbackPos = feedbackPos;
        _feedbackCameraObj = feedbackCameraObj;
        _feedbackName = feedbackName;
        _feedbackAck = feedbackAck;
        _feedbackUIObj = feedbackUIObj;
    }
    public static void setUpListForNewFeedback(List<ActionPropertiesMonoB> actions) {
        if (actionList != null) {
            actionList.Clear();
        }
        // Copies element by element, so later changes to the caller's list do not alter this one.
        for (int i = 0; i < actions.Count; i++) {
            actionList.Add(actions[i]);
        }
        actionCurrIndex = 0;
    }

    public static void startNewFeedback() {
        isInFeedbackMode = true;
        _mainFeedbackObj.SetActive(true);
        _fullScreenFeedbackObj.SetActive(true);
    }

    /// <summary>
    /// Has the same effect as startNewFeedback.
    /// </summary>
    public static void initFSFeedback() {
        isInFeedbackMode = true;
        _mainFeedbackObj.SetActive(true);
        _fullScreenFeedbackObj.SetActive(true);
    }
    public static void stopFSFeedback() {
        if (currFeedbackObj != null) {
            Destroy(currFeedbackObj);
        }
        isInFeedbackMode = false;
        _mainFeedbackObj.SetActive(false);
        _fullScreenFeedbackObj.SetActive(false);
    }
    public static void showNormalFeedback(ActionPropertiesMonoB action) {
        stopFSFeedback();
    }

    /// <summary>
    /// Unlike stopFSFeedback, this also reactivates the main camera and disables the feedback
    /// camera.
    /// </summary>
    public static void stopFeedback() {
        if (currFeedbackObj != null) {
            Destroy(currFeedbackObj);
        }
        isInFeedbackMode = false;
        _mainCameraObj.SetActive(true);
        _feedbackCameraObj.SetActive(false);
        _mainFeedbackObj.SetActive(false);
        _fullScreenFeedbackObj.SetActive(false);
    }

    /// <summary>
    /// A zero change yields an empty string, and only the exact name "Money" is routed to the money
    /// wording.
    /// </summary>
    private static string getAckStr(long value, string statName) {
        if (value == 0) {
            return string.Empty;
        }
        if (statName == "Money") {
            return generateSummaryMoneyStatement(value, statName);
        } else {
            return generateSummaryIncreDecreStatement(value, statName);
        }
    }
    

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// A positive value is worded as a decrease: 50 gives "Money has decreased by $50!" and -30
    /// gives "Money has increased by $30!". Zero leaves finalString empty.
    /// </summary>
    public static string generateSummaryMoneyStatement(long cardValue, string statName)
    {
        string moneySign = "$";
        string changeWord = string.Empty;
        string finalString = string.Empty;
        if (cardValue > 0)
        {
            changeWord = "decreased";
        }
        else if (cardValue < 0)
        {
            changeWord = "increased";
        }

        if (cardValue != 0)
        {
            long absValue = cardValue < 0 ? -cardValue : cardValue;
            finalString = statName + " has " + changeWord + " by " + moneySign + absValue + "!";
        }
        return finalString;
    }

    /// <summary>
    /// The sign and wording follow the value: 5 with "Demand" gives "Demand has increased by +5!"
    /// and -5 gives "Demand has decreased by -5!". Zero gives an empty string.
    /// </summary>
    public static string generateSummaryIncreDecreStatement(long cardValue, string statName)
    {
        string moneySign = string.Empty;
        string changeWord = string.Empty;
        string finalString = string.Empty;
        if (cardValue > 0)
        {
            moneySign = "+";
            changeWord = "increased";
        }
        else if (cardValue < 0)
        {
            moneySign = "-";
            changeWord = "decreased";
        }

        if (cardValue != 0)
        {
            long absValue = cardValue < 0 ? -cardValue : cardValue;
            finalString = statName + " has " + changeWord + " by " + moneySign + absValue + "!";
        }
        return finalString;
    }
}
