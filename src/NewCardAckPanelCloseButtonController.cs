/*
 * Closes a new-card acknowledgement panel on release and advances ActionsManager's new-card index.
 * Past the end of the list, it finishes the acknowledgement through EventDirectorManager.
 * Otherwise it shows the next card's properties through NewCardAckPanelManager.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using MonopolyCafe;

public class NewCardAckPanelCloseButtonController : ButtonController
{
	public GameObject panelToClose;

	// Use this for initialization
	protected override void Start ()
	{
		base.Start ();
		btnHandler.OnDown += delegate {

		};
		btnHandler.OnUp += delegate {
			panelToClose.SetActive(false);

			ActionsManager.selfRef.increCurrNewCardListIx();
			// The index is raised before this check, so a one-card list ends on the first release.
			if(ActionsManager.selfRef.getCurrNewCardListIx() >= ActionsManager.selfRef.getNewCardList().Count)
			{
				EventDirectorManager.selfRef.finishNewCardAck();
			}
			else
			{
				//do the next card ack
				GameObject currNewCard = ActionsManager.selfRef.getNewCardList()[ActionsManager.selfRef.getCurrNewCardListIx()];
				ActionPropertiesMonoB actionProp = currNewCard.GetComponent<ActionPropertiesMonoB>();
				NewCardAckPanelManager.selfRef.informUserNew(actionProp);
			}
		};

	}
}
