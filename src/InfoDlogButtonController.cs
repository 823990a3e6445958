/*
 * Routes a dialogue button's release by its BTNTYPE. Ok, next and prev go to DialougueManager with
 * MAIN_DIALOGUE_BOX. Custom only hides the box, and durEffect hides it and then starts the
 * duration-effect acknowledgement.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoDlogButtonController : ButtonController 
{
	public BtnType BTNTYPE;
	public enum BtnType
	{
		ok,
		next,
		prev,
		custom,
		durEffect
	}

	public DialougueBox MAIN_DIALOGUE_BOX;

	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();
		btnHandler.OnDown += delegate {

        };
		btnHandler.OnUp += process;
	}

	private void process()
	{
		if(BTNTYPE==BtnType.ok)
		{
			DialougueManager.selfRef.contDlog(MAIN_DIALOGUE_BOX, true);
		}
		else if(BTNTYPE==BtnType.next)
		{
			DialougueManager.selfRef.goNextDlog(MAIN_DIALOGUE_BOX);
		}
		else if(BTNTYPE==BtnType.prev)
		{
			DialougueManager.selfRef.goPrevDlog(MAIN_DIALOGUE_BOX);
		}
		else if(BTNTYPE==BtnType.custom)
		{
			MAIN_DIALOGUE_BOX.setActiveBox(false);
		}
		else if(BTNTYPE == BtnType.durEffect)
		{
			// The box is hidden before the acknowledgement begins.
			MAIN_DIALOGUE_BOX.setActiveBox(false);

			DemographicManager.selfRef.startDurationEffectAck();
		}
	}
}
