using UnityEngine;

/// <summary>
/// One script serves the Previous, Next and OK buttons of a dialogue box, and the inspector value
/// btnType picks the DialougueManager call that a release makes.
/// </summary>
public class DialougueButtonController : ButtonController
{
    public enum DialougueBtnType { Previous, Next, OK }

    public DialougueBtnType btnType;

    public bool endingDialogue;

    #region Main Functions
    protected override void Start()
    {
        base.Start();

        btnHandler.OnDown += delegate
        {
        };

        btnHandler.OnUp += delegate
        {
            if(btnType == DialougueBtnType.Previous)
            {
                processPrevious();
            }
            else if(btnType == DialougueBtnType.Next)
            {
                processNext();
            }
            else if(btnType == DialougueBtnType.OK)
            {
                processOK();
            }
        };
    }
    #endregion

    #region Functions
    /// <summary>
    /// OK uses a static method, while Previous and Next go through the selfRef instance, so those
    /// two need a DialougueManager in the scene.
    /// </summary>
    void processOK()
    {
        DialougueManager.okBtnDialougueBox();
    }

    void processPrevious()
    {
        DialougueManager.selfRef.prevBtnDialougueBox();
    }

    void processNext()
    {
        DialougueManager.selfRef.nxtBtnDialougueBox();
    }
    #endregion
}
