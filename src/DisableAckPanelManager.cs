/*
 * Shows a panel telling the user that an action card is disabled. informUserDisable names the card
 * and shows a copy of it under an anchor object, with the copy's background and picture swapped
 * for the disabled sprites. OnDisable destroys the copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisableAckPanelManager : MonoBehaviour
{
	
	// Properties
	private static DisableAckPanelManager _selfRef;
	
	// Objects
	public GameObject DISABLE_CARD_ACK_MAIN_OBJ;
	public Text DISABLE_CARD_CARD_NAME_TEXT;
	public Text DISABLE_CARD_ACK_TEXT;
	
	public GameObject DISABLE_CARD_ANCHOR_POS_OBJ;
	
	private GameObject card;
	
	//******************************************
	// CLASS FUNCTIONS ****************************
	//******************************************
	
	
	
	public static DisableAckPanelManager selfRef
	{
		get {return _selfRef;}
	}
	
	
	//******************************************
	// API FUNCTIONS ******************************
	//******************************************
	
	#region API_Functions
	
	
	
	public void informUserDisable(ActionPropertiesMonoB props) 
	{
		if(props == null) 
		{
			return;	
		}
		
		// turn on bg image
		DISABLE_CARD_ACK_MAIN_OBJ.SetActive(true);
		DISABLE_CARD_CARD_NAME_TEXT.text = props.actionName;
		
		// The copy comes from the prefab in ActionsManager's card list, keyed by the action name,
		// so the name must be present there.
		GameObject cardCopy = GameObject.Instantiate(ActionsManager.selfRef.var._allCardsList[props.actionName]);
		
		cardCopy.GetComponent<ActionAssetObj>().actionBGObj.GetComponent<Image>().sprite = 
			ActionSpriteCache.selfRef.getDisabledResourceBGSprite();
		cardCopy.GetComponent<ActionAssetObj>().actionImgObj.GetComponent<Image>().sprite =
			ActionSpriteCache.selfRef.getDisabledSprite(cardCopy.GetComponent<ActionPropertiesMonoB>().actionName);
		
		// Passing false keeps the copy's local values, so after parenting, the zero local position
		// puts it right on the anchor.
		cardCopy.transform.SetParent(DISABLE_CARD_ANCHOR_POS_OBJ.transform, false);
		cardCopy.transform.localPosition = Vector3.zero;
		cardCopy.GetComponent<Image>().SetNativeSize();
		
		// The copy is kept so that OnDisable can destroy it when the panel is hidden.
		card = cardCopy;
	}
	
	public void startUp()
	{
		
		if(Toolbox.Instance.completedInitialize)
		{
			return;
		}
		
		_selfRef = this;
		 
	}
	
	#endregion
	
	//******************************************
	// EVENTS *************************************
	//******************************************
	
	#region Events
	
	void OnDisable () 
	{
		Destroy(card);
	}
	
	
	
	#endregion
}
