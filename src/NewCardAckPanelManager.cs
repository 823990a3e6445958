/*
 * Shows the new-card panel in two modes. showResearchCompletePanel switches to the
 * research-complete view with the card's big sprite. informUserNew switches to the acknowledgement
 * view, sets the name and message texts, and places a copy of the card prefab under an anchor
 * object. OnDisable destroys that copy.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// New card ack panel manager.
/// Purpose:
/// Controls the New card ack panel.
/// </summary>


public class NewCardAckPanelManager : MonoBehaviour
{
	
	// Properties
	private static NewCardAckPanelManager _selfRef;
	public float researchPanelDuration = 2f;
	private float elapsed;
	
	// Objects
	public GameObject NEW_CARD_ACK_MAIN_CONTAINER;
	public GameObject NEW_CARD_ACK_PANEL;
	public GameObject RESEARCH_COMPLETE_PANEL;
	public Image BIG_CARD_INFO_IMG;
	public Text NEW_CARD_CARD_NAME_TEXT;
	public Text NEW_CARD_ACK_TEXT;
	
	public GameObject NEW_CARD_ANCHOR_POS_OBJ;
	private GameObject card;
	
	//******************************************
	// CLASS FUNCTIONS ****************************
	//******************************************
	
	
	
	public static NewCardAckPanelManager selfRef
	{
		get {return _selfRef;}
	}

	
	/// <summary>
	/// Unlike informUserNew, this does not check props for null and places no card copy.
	/// </summary>
	public void showResearchCompletePanel(ActionPropertiesMonoB props)
	{
		// turn on bg image
		NEW_CARD_ACK_MAIN_CONTAINER.SetActive(true);
		RESEARCH_COMPLETE_PANEL.SetActive(true);
		NEW_CARD_ACK_PANEL.SetActive(false);
		
		// instantiate big card sprite
		BIG_CARD_INFO_IMG.sprite = ActionSpriteCache.selfRef.getBigSprite(props.actionName);
		BIG_CARD_INFO_IMG.GetComponent<RectTransform>().localPosition = Vector3.zero;
		BIG_CARD_INFO_IMG.SetNativeSize();
	}
	
	
	public void informUserNew(ActionPropertiesMonoB props)
	{
		if(props == null)
		{
			return;
		}
		
		
		// turn on bg image
		NEW_CARD_ACK_MAIN_CONTAINER.SetActive(true);
		RESEARCH_COMPLETE_PANEL.SetActive(false);
		NEW_CARD_ACK_PANEL.SetActive(true);
		
		selfRef.NEW_CARD_CARD_NAME_TEXT.text = props.actionName.ToUpper();
		selfRef.NEW_CARD_ACK_TEXT.text = "IS NOW\nAVAILABLE!";
		
		// The copy is taken from ActionsManager's card list by action name, so that name must be
		// present.
		GameObject cardCopy = GameObject.Instantiate(ActionsManager.selfRef.var._allCardsList[props.actionName]);
		cardCopy.transform.SetParent(NEW_CARD_ANCHOR_POS_OBJ.transform, false);
		cardCopy.transform.localPosition = Vector3.zero;
		cardCopy.GetComponent<Image>().SetNativeSize();
		
		// Both components are turned off on the copy, so it shows the card without running their
		// button behaviour.
		cardCopy.GetComponent<UIButtonHandler>().enabled = false;
		cardCopy.GetComponent<CardButtonController>().enabled = false;
		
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
	
	#region Events
	
	void OnDisable () 
	{
		Destroy(card);
	}

	void Update()
	{
		// Adds up seconds every frame while the component is enabled; nothing here resets it.
		elapsed += Time.deltaTime;
		

	}
	
	#endregion
}
