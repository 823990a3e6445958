/*
 * Closes a disable-card acknowledgement panel on release and walks ActionsManager's disable-card
 * list. The shared index is advanced first. If it has passed the end of the list, the
 * acknowledgement is finished and used and disabled cards are removed. Otherwise the next card is
 * shown through DisableAckPanelManager.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using MonopolyCafe;

public class DisableCardAckPanelCloseButtonController : ButtonController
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
			ActionsManager.selfRef.increCurrDisableCardListIx();
			// With three cards, a release on card index 2 raises the index to 3, which equals
			// Count and ends the walk.
			if(ActionsManager.selfRef.@var._currDisCardListIx >= ActionsManager.selfRef.getDisableCardList().Count)
			{
				EventDirectorManager.selfRef.finishDisableCardAck();
				ActionsManager.selfRef.removeUsedAndDisabledCards();
			}
			else
			{
				GameObject currDisableCard = ActionsManager.selfRef.getDisableCardList()[ActionsManager.selfRef.@var._currDisCardListIx];
				ActionPropertiesMonoB actionProp = currDisableCard.GetComponent<ActionPropertiesMonoB>();
				DisableAckPanelManager.selfRef.informUserDisable(actionProp);
			}
		};

	}
}
