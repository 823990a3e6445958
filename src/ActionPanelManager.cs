/*
 * Shows the cards in ActionsManager's available list by parenting them under cardParent. Awake
 * sets selfRef and builds at once, so that list must be ready first. reinitActionPanel detaches
 * every current child, without destroying it, and then parents the current list again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionPanelManager : MonoBehaviour {

	private static ActionPanelManager _selfRef;

	//Main Object of panel
	public GameObject ACTION_PANEL_CONTAINER;

	public GameObject testCard;

	public GameObject cardParent;

	public GameObject infoUI;

	public GameObject actionStack;


	public Transform startPos;
	public int cardInRow;
	public float xDist;
	public float yDist;


	public static ActionPanelManager selfRef{
		get{
			return _selfRef;
		}
	}

	void Awake(){
		_selfRef = this;
		initActionPanel();

	}

	//to initialise action panel with available cards
	void initActionPanel(){
		//to initialise the actions available
		for(int i=0;i<ActionsManager.selfRef.var._availableCardList.Count;i++){
			GameObject card = ActionsManager.selfRef.var._availableCardList[i];
			card.transform.SetParent(cardParent.transform,false);
		}
	}

	public void reinitActionPanel(){
		List<GameObject> toDeleteCards = new List<GameObject>();

		// Children are collected first because changing parents while iterating the transform
		// would disturb the loop.
		foreach(Transform child in cardParent.transform){
			toDeleteCards.Add(child.gameObject);
		}

		while(toDeleteCards.Count > 0){
			GameObject togo = toDeleteCards[toDeleteCards.Count-1];
			toDeleteCards.Remove(togo);

			//take out from the parent
			togo.transform.SetParent(null,false);

		}

		initActionPanel();


	}

}
