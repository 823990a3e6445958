/*
 * Builds and updates the achievement list from AchievementManager's data, and steps through popups
 * for achievements newly completed or newly revealed. Each list item is a prefab instance filed by
 * achievement id in one of three dictionaries (unlocked, locked, complete) and moved between them
 * as its state changes. Start builds the unlocked and locked items. After a simulation,
 * reinitAchievementPanel unlocks newly pending items and queues them for reveal, and
 * processAchievements updates progress and queues completions. processToComplete then shows one
 * completion per processContinueComplete call, hands over to the reveal popups, and the last step
 * calls SimManager.finishAchievementFeedback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AchievementPanelManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so selfRef returns the most recently awoken instance.
	/// </summary>
	private static AchievementPanelManager _selfRef;

	public GameObject ACHIEVEMENT_PANEL_CONTAINER;
	public GameObject BLACKBG;
	public Transform MAIN_OBJECTIVE_PANE_ANCHOR;

	public GameObject ACHIEVEMENT_COMPLETE_PANEL_MAIN;
	public Text ACHIEVEMENT_COMPLETE_NAME_TEXT;
	public Text ACHIEVEMENT_COMPLETE_COUNT_TEXT;
	public Slider ACHIEVEMENT_COMPLETE_FILL;

	public GameObject ACHIEVEMENT_REVEAL_PANEL_MAIN;
	public Text ACHIEVEMENT_REVEAL_NAME_TEXT;
	public Text ACHIEVEMENT_REVEAL_COUNT_TEXT;
	public Slider ACHIEVEMENT_REVEAL_FILL;

	public GameObject ACHIEVEMENT_ITEM_PARENT;
	public GameObject ACHIEVEMENT_ITEM_PREFAB;
	public GameObject ACHIEVEMENT_PANEL_MAIN;
	public GameObject ACHIEVEMENT_MAIN_OBJECTIVE;
	public GameObject ACHIEVEMENT_PANEL_BTN;

	public GameObject ACHIEVEMENT_PANEL_EXPAND;
	public GameObject ACHIEVEMENT_PANEL_EXP_DETAILS;
	public Text ACHIEVEMENT_EXP_DET_LONGDESC;
	public Text ACHIEVEMENT_EXP_DET_HINT;
	public Text ACHIEVEMENT_EXP_DET_REWARD;

	/// <summary>
	/// Unlocked item objects by achievement id: pending ones built at start, plus any unlocked
	/// later.
	/// </summary>
	Dictionary<string,GameObject> _itemDict;
	/// <summary>
	/// Items for achievements not yet pending, shown greyed out with a lock and the name "???".
	/// </summary>
	Dictionary<string,GameObject> _lockedDict;
	/// <summary>
	/// Items for completed achievements, showing a trophy and a full fill.
	/// </summary>
	Dictionary<string,GameObject> _completeDict;

	/// <summary>
	/// Completions found by the latest processAchievements call, shown in list order by the
	/// complete popup.
	/// </summary>
	List<AchievementObj> _toComplete;

	/// <summary>
	/// Achievements unlocked by the latest reinitAchievementPanel call, shown in list order by the
	/// reveal popup.
	/// </summary>
	List<AchievementObj> _toReveal;


	/// <summary>
	/// Positions within _toComplete and _toReveal, reset by the process methods and advanced by the
	/// continue methods.
	/// </summary>
	int currCompleteIndex;
	int currRevealIndex;

	public static AchievementPanelManager selfRef{
		get{
			return _selfRef;
		}
	}

	void initPanelThings(){
		_itemDict = new Dictionary<string, GameObject>();
		_lockedDict = new Dictionary<string, GameObject>();
		_completeDict = new  Dictionary<string, GameObject>();

		_toComplete = new List<AchievementObj>();
		_toReveal = new List<AchievementObj>();

	}

	/// <summary>
	/// Collections are created in Awake so they exist before Start builds items.
	/// </summary>
	void Awake(){
		_selfRef = this;
		initPanelThings();
	}
	// Use this for initialization
	void Start () {
		initAchievementPanel();
	}


	float fillSpeed;

	/// <summary>
	/// Pending ids become unlocked items, then every other id in the full list gets a locked item;
	/// a pending id listed twice makes _itemDict.Add throw.
	/// </summary>
	void initAchievementPanel(){
		List<string> pendingList = AchievementManager.selfRef.var._pendingAchievementList;

		for(int i = 0; i < pendingList.Count;i++){
			GameObject achievementItem = Instantiate(ACHIEVEMENT_ITEM_PREFAB);

			AchievementObj achieveObj = AchievementManager.selfRef.getAchievementObj(pendingList[i]);
			string nameDesc = achieveObj.desc;
			//initialize here 
			AchievementPanelItem aItem = achievementItem.GetComponent<AchievementPanelItem>();
			aItem._id = achieveObj.id;

			aItem.NAMETEXT.text = nameDesc;
			// Initial items show a count of 0 regardless of stored progress.
			aItem.COUNTTEXT.text = 0+"/"+achieveObj.maxCount;


			//done, parent to the item parent 
			achievementItem.transform.SetParent(ACHIEVEMENT_ITEM_PARENT.transform,false);

			//add to dict
			_itemDict.Add(achieveObj.id,achievementItem);
		}


		Dictionary<string,AchievementObj> allAchievements = AchievementManager.selfRef.var._allAchievementList;

		foreach(string key in allAchievements.Keys){
			// Skipping ids already built as unlocked keeps each id to a single item.
			if(_itemDict.ContainsKey(key))
				continue;



			GameObject achievementItem = Instantiate(ACHIEVEMENT_ITEM_PREFAB);

			//initialize here 
			AchievementPanelItem aItem = achievementItem.GetComponent<AchievementPanelItem>();

			aItem._id = key;

			aItem.GREYOUT_BACKING.SetActive(true);
			aItem.LOCKIMG.SetActive(true);
			aItem.NAMETEXT.text = "???";
			aItem.COUNTTEXT.text = string.Empty;
			// A locked item's button handler is disabled so it does not respond until unlocked.
			aItem.GetComponent<UIButtonHandler>().enabled = false;


			//done, parent to the item parent 
			achievementItem.transform.SetParent(ACHIEVEMENT_ITEM_PARENT.transform,false);

			_lockedDict.Add(key,achievementItem);
		}
	}

	//for reloading achievements, after simulation
	public void reinitAchievementPanel(){
		// Only achievements unlocked by this call are revealed.
		_toReveal.Clear();

		List<string> pendingList = AchievementManager.selfRef.var._pendingAchievementList;
		for(int i = 0; i < pendingList.Count; i++){
			string pendingKey = pendingList[i];
			// Ids already unlocked are skipped, so only newly pending ids are handled.
			if(_itemDict.ContainsKey(pendingKey))
				continue;

			// Expects each newly pending id to still have a locked item; the indexer throws if it
			// does not.
			GameObject achievementItem = _lockedDict[pendingKey];
			
			AchievementObj achieveObj = AchievementManager.selfRef.getAchievementObj(pendingList[i]);
			string nameDesc = achieveObj.desc;
			// count holds what remains, so progress is maxCount − count: max 5 with count 3 shows
			// "2/5".
			int showCount = achieveObj.maxCount - achieveObj.count;
			
			//initialize here 
			AchievementPanelItem aItem = achievementItem.GetComponent<AchievementPanelItem>();
			
			aItem.NAMETEXT.text = nameDesc;
			aItem.COUNTTEXT.text = showCount+"/"+achieveObj.maxCount;

			aItem.GREYOUT_BACKING.SetActive(false);
			aItem.LOCKIMG.SetActive(false);
			aItem.GetComponent<UIButtonHandler>().enabled = true;

			
			//add to dict
			_itemDict.Add(achieveObj.id,achievementItem);
			

			//remove from locked dict
			_lockedDict.Remove(achieveObj.id);

			//add to the reveals
			_toReveal.Add(achieveObj);
		}
	}


	//achievements in this context are those that could be completed
	public void processAchievements(){
		//clear the completed list of the previous run 
		_toComplete.Clear();

		// Each id in the process list is handled by its status; other statuses are ignored.
		List<string> processList = AchievementManager.selfRef.var._processList;
		for(int i =0; i < processList.Count;i++){
			AchievementObj achieveObj = AchievementManager.selfRef.getAchievementObj(processList[i]);






			if(achieveObj.achieveStatus == AchievementObj.AchieveStat.reduceCount){
				// Progress is drawn only for unlocked items; locked ones keep their "???" look.
				if(_itemDict.ContainsKey(achieveObj.id)){
					int showCount = achieveObj.maxCount - achieveObj.count;
					
					AchievementPanelItem item = _itemDict[achieveObj.id].GetComponent<AchievementPanelItem>();
					
					
					
					item.COUNTTEXT.text = showCount+"/"+achieveObj.maxCount;
					
					// The float cast avoids integer division: 2 of 5 gives 0.4, not 0.
					float toFill = ((float)showCount/achieveObj.maxCount);
					
					// Tweens the fill from its current amount to the new ratio over one second.
					LeanTween.value(this.gameObject,item.FILL_IMAGE.fillAmount,toFill,1f).setOnUpdate(
						delegate(float val){
							item.FILL_IMAGE.fillAmount = val;
						});
				}
			}else if(achieveObj.achieveStatus == AchievementObj.AchieveStat.reduceAndComplete){
				// A completed achievement moves to the complete dictionary from whichever one held
				// it, taking its name and losing its lock if it was locked.
				_toComplete.Add(achieveObj);
				
				//check if its in item dict or not
				
				GameObject achievementItem;
				
				if(_itemDict.ContainsKey(achieveObj.id)){
					achievementItem = _itemDict[achieveObj.id];
					_itemDict.Remove(achieveObj.id);
				}else{
					achievementItem = _lockedDict[achieveObj.id];
					_lockedDict.Remove(achieveObj.id);
					achievementItem.GetComponent<AchievementPanelItem>().NAMETEXT.text = AchievementManager.selfRef.getAchievementObj(achieveObj.id).desc;
					achievementItem.GetComponent<AchievementPanelItem>().GREYOUT_BACKING.SetActive(false);
					achievementItem.GetComponent<AchievementPanelItem>().LOCKIMG.SetActive(false);
					achievementItem.GetComponent<UIButtonHandler>().enabled = true;
				}
				
				
				// Add throws if the id is already in the complete dictionary.
				_completeDict.Add(achieveObj.id,achievementItem);
				
				int showCount = achieveObj.maxCount - achieveObj.count;
				
				AchievementPanelItem item = achievementItem.GetComponent<AchievementPanelItem>();
				
				
				
				// Completed items drop the count text, show a trophy, and fill to full over one
				// second.
				item.COUNTTEXT.text = string.Empty;


				item.TROPHYIMG.SetActive(true);
				
				LeanTween.value(this.gameObject,item.FILL_IMAGE.fillAmount,1,1f).setOnUpdate(
					delegate(float val){
						item.FILL_IMAGE.fillAmount = val;
					});
			}
			
		}

	}


	/// <summary>
	/// With nothing completed it goes straight to the reveal popups; otherwise it shows the first
	/// completion and waits for processContinueComplete.
	/// </summary>
	public void processToComplete(){
		if(_toComplete.Count <= 0){
			processToReveal();
			return;
		}
		currCompleteIndex = 0;
		ACHIEVEMENT_COMPLETE_PANEL_MAIN.SetActive(true);
		
		AchievementObj achieveObj = _toComplete[currCompleteIndex];
		
		ACHIEVEMENT_COMPLETE_NAME_TEXT.text = achieveObj.desc;
		
		int valNow = achieveObj.maxCount - achieveObj.count;
		
		ACHIEVEMENT_COMPLETE_COUNT_TEXT.text = valNow+"/"+achieveObj.maxCount;
		

		// Cubing eases the slider in: halfway through the 0.6 s tween it stands at 0.125.
		LeanTween.value(this.gameObject,0,1,0.6f).setOnUpdate(
			delegate(float val){
			fillSpeed+=Time.deltaTime * 0.25f * val;
			ACHIEVEMENT_COMPLETE_FILL.value = Mathf.Pow(val,3);
		});

		fillSpeed = 0;
		ACHIEVEMENT_COMPLETE_FILL.value = 0;
	}

	/// <summary>
	/// Needs processToComplete first to reset the index; past the last entry it hides the panel and
	/// moves on to the reveals.
	/// </summary>
	public void processContinueComplete(){
		currCompleteIndex++;
		if(currCompleteIndex >= _toComplete.Count){
			ACHIEVEMENT_COMPLETE_PANEL_MAIN.SetActive(false);
			
			processToReveal();
			
		}else{
			ACHIEVEMENT_COMPLETE_PANEL_MAIN.SetActive(true);
			
			AchievementObj achieveObj = _toComplete[currCompleteIndex];
			
			ACHIEVEMENT_COMPLETE_NAME_TEXT.text = achieveObj.desc;
			
			int valNow = achieveObj.maxCount - achieveObj.count;
			
			ACHIEVEMENT_COMPLETE_COUNT_TEXT.text = valNow+"/"+achieveObj.maxCount;
			
			LeanTween.value(this.gameObject,0,1,0.6f).setOnUpdate(val => ACHIEVEMENT_COMPLETE_FILL.value = Mathf.Pow(val,3));
		}
	}

	/// <summary>
	/// With nothing to reveal it ends the feedback sequence at once; otherwise it shows the first
	/// reveal and waits for processContinueReveal.
	/// </summary>
	public void processToReveal(){
		if(_toReveal.Count <= 0){
			SimManager.selfRef.finishAchievementFeedback();
			return;
		}

		currRevealIndex = 0;
		ACHIEVEMENT_REVEAL_PANEL_MAIN.SetActive(true);

		AchievementObj achieveObj = _toReveal[currRevealIndex];

		ACHIEVEMENT_REVEAL_NAME_TEXT.text = achieveObj.desc;

		int valNow = achieveObj.maxCount - achieveObj.count;

		ACHIEVEMENT_REVEAL_COUNT_TEXT.text = valNow+"/"+achieveObj.maxCount;

		ACHIEVEMENT_REVEAL_FILL.value = ((float)(valNow))/achieveObj.maxCount;

		// Animates the slider from 0 to the progress ratio over 0.9 s: 2 of 5 ends at 0.4.
		LeanTween.value(this.gameObject,0,((float)(valNow))/achieveObj.maxCount,0.9f).setOnUpdate(val => ACHIEVEMENT_REVEAL_FILL.value = val);

	}

	/// <summary>
	/// Past the last reveal it hides the panel and ends the feedback sequence through SimManager.
	/// </summary>
	public void processContinueReveal(){
		currRevealIndex++;
		if(currRevealIndex >= _toReveal.Count){
			ACHIEVEMENT_REVEAL_PANEL_MAIN.SetActive(false);
			SimManager.selfRef.finishAchievementFeedback();

			
		}else{
			ACHIEVEMENT_REVEAL_PANEL_MAIN.SetActive(true);
			
			AchievementObj achieveObj = _toReveal[currRevealIndex];
			
			ACHIEVEMENT_REVEAL_NAME_TEXT.text = achieveObj.desc;
			
			int valNow = achieveObj.maxCount - achieveObj.count;
			
			ACHIEVEMENT_REVEAL_COUNT_TEXT.text = valNow+"/"+achieveObj.maxCount;
			
			LeanTween.value(this.gameObject,0,((float)(valNow))/achieveObj.maxCount,0.9f).setOnUpdate(val => ACHIEVEMENT_REVEAL_FILL.value = val);
		}
	}

	/// <summary>
	/// Fills the details panel with the long description, hint and reward that AchievementManager
	/// returns for the id.
	/// </summary>
	public void openExpDetails(string id){
		ACHIEVEMENT_PANEL_EXP_DETAILS.SetActive(true);

		ACHIEVEMENT_EXP_DET_LONGDESC.text = AchievementManager.selfRef.getAchieveLongDesc(id);
		ACHIEVEMENT_EXP_DET_HINT.text = AchievementManager.selfRef.getAchieveHint(id);
		ACHIEVEMENT_EXP_DET_REWARD.text = AchievementManager.selfRef.getAchieveReward(id);
	}
}
