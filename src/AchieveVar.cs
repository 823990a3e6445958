/*
 * Keeps achievement progress as lists of ids plus per-achievement saved objects, and writes or
 * reads them through PlayerPrefs as JSON strings. init must run before use. saveData and loadData
 * both look up each saved entry's id in _allAchievementList, so that dictionary has to be filled
 * first.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

public class AchieveVar{
	public Dictionary<string, AchievementObj>	_allAchievementList;
	public List<string>	_pendingAchievementList;
	public List<string>	_processList;
	public List<string>	_completedList;
	/// <summary>
	/// Set to 3 by init; neither saveData nor loadData touches it.
	/// </summary>
	private int 		_activeMaxCount;
	public List<AchievementSavedObj>			_achievementSavedList;

	public AchieveVar(){

	}

	public void init(){
		_allAchievementList = new Dictionary<string, AchievementObj>();
		_pendingAchievementList = new List<string>();
		_processList = new List<string>();
		_completedList = new List<string>();
		_activeMaxCount = 3;
		_achievementSavedList = new List<AchievementSavedObj>();
	}

	public void saveData(){
		PlayerPrefs.SetString(PrefConst._pendingAchievementListPref, JsonConvert.SerializeObject(_pendingAchievementList));
		PlayerPrefs.SetString(PrefConst._processListPref, JsonConvert.SerializeObject(_processList));
		PlayerPrefs.SetString(PrefConst._completedListPref, JsonConvert.SerializeObject(_completedList));

		for(int i= 0; i< _achievementSavedList.Count; i++){
			string id = _achievementSavedList[i].getId();
			// The indexer throws KeyNotFoundException when an id has no entry, which stops the
			// save after the three id lists are already written.
			AchievementObj achievement = _allAchievementList[id];
			_achievementSavedList[i].saveData(achievement);
		}

		PlayerPrefs.SetString(PrefConst._achievementSavedListPref, JsonConvert.SerializeObject(_achievementSavedList));
	}

	/// <summary>
	/// Assigns new list instances rather than refilling the old ones, so any references to the old
	/// lists keep their old contents.
	/// </summary>
	public void loadData(){
		_pendingAchievementList = JsonConvert.DeserializeObject<List<string>>(PlayerPrefs.GetString(PrefConst._pendingAchievementListPref));
		_processList = JsonConvert.DeserializeObject<List<string>>(PlayerPrefs.GetString(PrefConst._processListPref));
		_completedList = JsonConvert.DeserializeObject<List<string>>(PlayerPrefs.GetString(PrefConst._completedListPref));
		_achievementSavedList = JsonConvert.DeserializeObject<List<AchievementSavedObj>>(PlayerPrefs.GetString(PrefConst._achievementSavedListPref));

		for(int i = 0; i < _achievementSavedList.Count; i++){
			string id = _achievementSavedList[i].getId();
			AchievementObj achievement = _allAchievementList[id];
			
			// achievement is passed by ref, but only the local variable can be reassigned; the
			// dictionary entry is not replaced by that.
			_achievementSavedList[i].loadData(ref achievement);
		}
	}
}
