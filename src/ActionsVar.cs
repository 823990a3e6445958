/*
 * Holds the card and action state of a turn and moves part of it to and from PlayerPrefs. Plain
 * values and collections are stored as JSON. _actionLog and _availableCardList are stored as lists
 * of action names and rebuilt on load by looking each name up in _allCardsList, so that dictionary
 * must be filled before loadData. _selectedCardList, the three action counts, the new and disabled
 * card lists and their Ix fields are not persisted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public class ActionsVar{
	/// <summary>
	/// Stored as 1 or 0 through Convert.ToInt32 and read back as true for any value above 0.
	/// </summary>
	public bool 											_variableActionCount;
	/// <summary>
	/// Keyed by action name. The load formatters resolve saved names against it, and an unknown
	/// name throws KeyNotFoundException.
	/// </summary>
	public Dictionary<string, GameObject>					_allCardsList;
	public Dictionary<string, int>							_cardUseCount;
	public Dictionary<string, int>							_researchCardsInEffect;
	public Dictionary<string, int>							_timesResearched;
	public List<string>										_cardsResearchCompletedInLastTurn;
	public List<ActionPropertiesMonoB>						_actionLog;
	public List<GameObject>									_availableCardList;
	public List<ActionPropertiesMonoB>						_selectedCardList;
	public int												_defaultMaxActionCount;
	public int												_maxActionCount;
	public int												_actionCountLeft;
	public List<GameObject>									_newCardList;
	
	public int												_currNewCardListIx;
	public List<GameObject>									_disableCardList;
	public int												_currDisCardListIx;

	public List<bool>										_assessmentHistoryList;
	public List<int>										_assessmentTurnLog;
	public Dictionary<string, int>							_assessmentActionWrongCountList;

	public ActionsVar(){

	}

	/// <summary>
	/// Leaves _allCardsList, _researchCardsInEffect, _timesResearched,
	/// _cardsResearchCompletedInLastTurn and _availableCardList null. _availableCardList in
	/// particular must be set before saveData, which iterates it.
	/// </summary>
	public void init(){
		_newCardList = new List<GameObject>();
		_disableCardList = new List<GameObject>();
		_cardUseCount = new Dictionary<string, int>();
		_actionLog = new List<ActionPropertiesMonoB>();
		_selectedCardList = new List<ActionPropertiesMonoB>();
		_defaultMaxActionCount = 1;
		// Chained so that after init all three counts equal 1.
		_maxActionCount = _defaultMaxActionCount;
		_actionCountLeft = _maxActionCount;
		_assessmentHistoryList = new List<bool>();
		_assessmentActionWrongCountList = new Dictionary<string, int>();
		_assessmentTurnLog = new List<int>();
	}

	public void saveData(){
		PlayerPrefs.SetInt(PrefConst._variableActionCountPref, Convert.ToInt32(_variableActionCount));
		PlayerPrefs.SetString(PrefConst._cardUseCountPref, JsonConvert.SerializeObject(_cardUseCount));
		PlayerPrefs.SetString(PrefConst._researchCardsInEffectPref, JsonConvert.SerializeObject(_researchCardsInEffect));
		PlayerPrefs.SetString(PrefConst._timesResearchedPref, JsonConvert.SerializeObject(_timesResearched));
		PlayerPrefs.SetString(PrefConst._cardsResearchCompletedInLastTurnPref, JsonConvert.SerializeObject(_cardsResearchCompletedInLastTurn));
		// Component references are reduced to their actionName strings; for example, a log of two
		// cards becomes a JSON array of those two names.
		PlayerPrefs.SetString(PrefConst._actionLogPref, JsonConvert.SerializeObject(formatActionLogListForSaving()));
		PlayerPrefs.SetString(PrefConst._availableCardListPref, JsonConvert.SerializeObject(formatAvailableCardListForSaving()));
		PlayerPrefs.SetString(PrefConst._assessmentHistoryListPref, JsonConvert.SerializeObject(_assessmentHistoryList));
		PlayerPrefs.SetString(PrefConst._assessmentTurnLogPref, JsonConvert.SerializeObject(_assessmentTurnLog));
		PlayerPrefs.SetString(PrefConst._assessmentActionWrongCountListPref, JsonConvert.SerializeObject(_assessmentActionWrongCountList));
	}

	private List<string> formatAvailableCardListForSaving(){
		List<string> names = new List<string>();
		for(int i = 0; i < _availableCardList.Count; i++){
			// Each card GameObject is expected to carry an ActionPropertiesMonoB; its actionName
			// is the string written.
			string name = _availableCardList[i].GetComponent<ActionPropertiesMonoB>().actionName;
			names.Add(name);
		}
		return names;
	}

	private List<string> formatActionLogListForSaving(){
		List<string> names = new List<string>();

		for(int i = 0; i < _actionLog.Count; i++){
			names.Add(_actionLog[i].actionName);
		}

		return names;
	}

	public void loadData(){
		// Any stored value above 0 reads as true; a missing key reads as 0 and so as false.
		_variableActionCount = PlayerPrefs.GetInt(PrefConst._variableActionCountPref)>0;
		_cardUseCount = JsonConvert.DeserializeObject<Dictionary<string, int>>(PlayerPrefs.GetString(PrefConst._cardUseCountPref));
		_researchCardsInEffect = JsonConvert.DeserializeObject<Dictionary<string, int>>(PlayerPrefs.GetString(PrefConst._researchCardsInEffectPref));
		_timesResearched = JsonConvert.DeserializeObject<Dictionary<string, int>>(PlayerPrefs.GetString(PrefConst._timesResearchedPref));
		_cardsResearchCompletedInLastTurn = JsonConvert.DeserializeObject<List<string>>(PlayerPrefs.GetString(PrefConst._cardsResearchCompletedInLastTurnPref));
		// Depends only on _allCardsList and the saved names, not on the fields loaded above, so
		// its place among these assignments does not matter.
		_actionLog = formatActionLogListForLoading();
		_availableCardList = formatAvailableCardListForLoading();
		_assessmentHistoryList = JsonConvert.DeserializeObject<List<bool>>(PlayerPrefs.GetString(PrefConst._assessmentHistoryListPref));
		_assessmentTurnLog = JsonConvert.DeserializeObject<List<int>>(PlayerPrefs.GetString(PrefConst._assessmentTurnLogPref));
		_assessmentActionWrongCountList = JsonConvert.DeserializeObject<Dictionary<string, int>>(PlayerPrefs.GetString(PrefConst._assessmentActionWrongCountListPref));

	}

	private List<ActionPropertiesMonoB> formatActionLogListForLoading(){
		string json = PlayerPrefs.GetString(PrefConst._actionLogPref);
		// With no saved key the empty string deserializes to null and names.Count throws.
		List<string> names =  JsonConvert.DeserializeObject<List<string>>(json);
		List<ActionPropertiesMonoB> actionLog = new List<ActionPropertiesMonoB>();

		for(int i = 0; i < names.Count; i++){
			// Resolves each saved name to that card's component, keeping log order; a name saved
			// twice yields the same component twice.
			ActionPropertiesMonoB card = _allCardsList[names[i]].GetComponent<ActionPropertiesMonoB>();
			actionLog.Add(card);
		}

		return actionLog;
	}

	/// <summary>
	/// Mirrors formatActionLogListForLoading but keeps the GameObjects themselves, so the list
	/// holds the same instances stored in _allCardsList, not new objects.
	/// </summary>
	private List<GameObject> formatAvailableCardListForLoading(){
		string json = PlayerPrefs.GetString(PrefConst._availableCardListPref);
		List<string> names =  JsonConvert.DeserializeObject<List<string>>(json);
		List<GameObject> cards = new List<GameObject>();

		for(int i = 0; i < names.Count; i++){
			GameObject card = _allCardsList[names[i]];
			cards.Add(card);
		}

		return cards;
	}
}
