/*
 * Fills and shows a detail panel for an action card. The card's category string picks which
 * background object is shown, its ActionPropertiesMonoB supplies the texts, and ActionSpriteCache
 * supplies the large picture. Closing hides every background and the panel, so each open should be
 * followed by a close before the next one. startUp registers the instance returned by selfRef.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionInfoDetailPanelManager : MonoBehaviour {
	private static ActionInfoDetailPanelManager _selfRef;

	public Image CARD_PIC_POS_IMAGE;
	public Transform CARD_PIC_POS_ANCHOR;
	public Vector3 cardPicOffset; 

	//card info
	public Text CARD_INFO_HEADER_TEXT;
	public Text CARD_INFO_DETAIL_TEXT;
	public Text CARD_INFO_DESC_TEXT;
	public Text CARD_INFO_MONEY_TEXT;

	public GameObject RESOURCE_BG_OBJ;
	public GameObject RESEARCH_BG_OBJ;
	public GameObject MARKETING_BG_OBJ;
	public GameObject PR_BG_OBJ;

	public GameObject MAIN_OBJ;

	public Vector3 actionTitleOffset;

	public Vector3 actionCostOffset;

	GameObject card;

	public static ActionInfoDetailPanelManager selfRef{
		get{
			return _selfRef;
		}
	}

	void initCardInfoThings(){

	}

	/// <summary>
	/// Category matching is exact and case-sensitive; any unmatched category shows the Research
	/// background.
	/// </summary>
	public void openActionInfoPanel(GameObject cardObj){
		ActionPropertiesMonoB actionProp = cardObj.GetComponent<ActionPropertiesMonoB>();

		//to dictate which background image based on type of actions    
		if(actionProp.categoryStr.Equals("Resource")){
			RESOURCE_BG_OBJ.SetActive(true);
		}
		else if(actionProp.categoryStr.Equals("Research")){
			RESEARCH_BG_OBJ.SetActive(true);
		}
		else if(actionProp.categoryStr.Equals("Marketing")){
			MARKETING_BG_OBJ.SetActive(true);
		}
		else if(actionProp.categoryStr.Equals("PR")){
			PR_BG_OBJ.SetActive(true);
		}
		else{
			RESEARCH_BG_OBJ.SetActive(true);
		}


		CARD_INFO_HEADER_TEXT.text = actionProp.actionName;
		CARD_INFO_MONEY_TEXT.text = actionProp.moneyCost+"";
		// Turns literal backslash-n sequences in the data into real line breaks.
		CARD_INFO_DESC_TEXT.text = actionProp.shortDesc.Replace("\\n","\n");
		CARD_INFO_DETAIL_TEXT.text = actionProp.effectDesc.Replace("\\n","\n");



		CARD_PIC_POS_IMAGE.sprite = ActionSpriteCache.selfRef.getBigSprite(actionProp.actionName);
		// The picture is parented to the anchor without keeping its world position, then centred
		// on it and sized to the sprite's native size.
		CARD_PIC_POS_IMAGE.transform.SetParent(CARD_PIC_POS_ANCHOR,false);
		CARD_PIC_POS_IMAGE.GetComponent<RectTransform>().localPosition = new Vector3(0,0,0);
		CARD_PIC_POS_IMAGE.SetNativeSize();

		MAIN_OBJ.SetActive(true);
	
	}

	public void closeActionInfoPanel(){
		Destroy(card);

		closeAllBG();

		MAIN_OBJ.SetActive(false);
	}

	void closeAllBG(){
		RESOURCE_BG_OBJ.SetActive(false);
		RESEARCH_BG_OBJ.SetActive(false);
		MARKETING_BG_OBJ.SetActive(false);
		PR_BG_OBJ.SetActive(false);
	}

	public void startUp(){
		// Once Toolbox reports initialization complete, startUp changes nothing, so selfRef is set
		// only during the first startup pass.
		if(Toolbox.Instance.completedInitialize){
			return;
		}
		_selfRef = this;
		initCardInfoThings();
	}
}
