using UnityEngine;

public class CardButtonController : ButtonController
{
    static float timeToOpenInfo = 1f; // time before open the info page when press on card
    float currTime;
    bool hasPressedDown; // true if player pressed down on the card
    bool infoIsOpen; // true if the info menu is open, use to determine player pressed up to close the menu

    #region Main Functions
    protected override void Start()
    {
        base.Start();
        btnHandler.OnDown += delegate
        {
            pressDown();
        };

        // A release after the touch has moved counts as a drag, not a tap, so the card is not
        // selected.
        btnHandler.OnUp += delegate
        {
            if(!UITouchHandler.Moved())
            {
                pressUp();
            }
        };
    }
    #endregion

    #region Functions
    void pressDown()
    {
        hasPressedDown = true;
    }

    /// <summary>
    /// If the info child is open, this release only closes it and returns without selecting the
    /// card.
    /// </summary>
    void pressUp()
    {
        // check if info is open
        if(infoIsOpen)
        {
            // turn off the info
            foreach(Transform child in transform)
            {
                if(child.name.Equals("info"))
                {
                    child.gameObject.SetActive(false);
                    infoIsOpen = false;
                    hasPressedDown = false;
                    return;
                }
            }
        }

        hasPressedDown = false;
        currTime = 0f; // reset time back to 0

        // A result of 0 means two cards are now selected, which opens the action info panel. Any
        // other result leaves the card in the selection with no panel.
        int resultStatus = ActionsManager.selfRef.addSelectCard(this.GetComponent<ActionPropertiesMonoB>());

        if(resultStatus == 0) // success two cards
        {
            MainPanelManager.openActionInfoPanel(this.gameObject);
        }
        else // failed but but card is add into the deck
        {
        }
    }
    #endregion
}
