using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Linq;
#if UNITY_EDITOR
using UnityEditor;
#endif



public class ActionPropertiesMonoB : MonoBehaviour
{
	//data related to the actions
	public string actionName;
	public long moneyCost;//used to display
	public long additionalCost;
	public int actionCount = 0;
	public string actionId;//the key / id of the object
	public string categoryStr;
	public string unlockStr;
	public string costStr;
	public string requirementStr;
	public string effectStr;
	public string disableStr;
	public string shortDesc;
	public string effectDesc;
	public GameObject feedBackObj;
	public long totalMoneyCost { 
		get { 
			return moneyCost + additionalCost; 
		} 
	}

	private string _unuseableAckStr;

	public string unuseableAckStr {
		get {
			return _unuseableAckStr; 
		} 
	}

	//feedbackFuntions
	public delegate void FeedBackFunc();
	protected List<FeedBackFunc> feedbackFuncList = null;
	protected List<float> feedbackIntervalList = null;
	protected List<FeedBackFunc> feedbackCleanUpList = null;
	protected List<float> feedbackCleanUpIntervalList = null;
	public bool alreadyAdded;
	public bool alreadyDisabled;

	public List <FeedBackFunc> getFBFuncList()
	{
		return feedbackFuncList;
	}

	public List <float> getFeedbackIntervalList()
	{
		return feedbackIntervalList;
	}

	public List <FeedBackFunc> getFBCleanUpList()
	{
		return feedbackCleanUpList;
	}

	public List <float> getFeedbackCleanUpIntervalList()
	{
		return feedbackCleanUpIntervalList;
	}

	private void initAlreadyVar()
	{
		alreadyAdded = false;
		alreadyDisabled = false;
	}

	public void disableCard()
	{
		GetComponent<ActionAssetObj>().actionBGObj.GetComponent<Image>().sprite = 
										ActionSpriteCache.selfRef.getDisabledResourceBGSprite();
		GetComponent<ActionAssetObj>().actionImgObj.GetComponent<Image>().sprite = 
										ActionSpriteCache.selfRef.getDisabledSprite(actionName);
		GetComponent<ActionAssetObj>().actionImgObj.GetComponent<Image>().SetNativeSize();
		GetComponent<UIButtonHandler>().interactable = false;
		alreadyDisabled = true;
	}

//card funcs
	public delegate bool ActionFunc(string[] parm);
	private List< ActionFunc > unlockList;
	private List< ActionFunc > costList;
	private List< ActionFunc > requireList;
	private List< ActionFunc > effectList;
	private List< ActionFunc > disableList;
	private List< string[] > unlockParmList;
	private List< string[] > costParmList;
	private List< string[] > requireParmList;
	private List< string[] > effectParmList;
	private List< string[] > disableParmList;


	private bool checkingCost = false;
	private bool initCost = false;


	public virtual void  effects()
	{
		for(int i = 0; i < effectList.Count; i++)
		{
			effectList[i](effectParmList[i]);
		}
	}

	//returns true is unlockStr says so
	public virtual bool checkUnlock()
	{
		for(int i = 0; i < unlockList.Count; i++)
		{
			bool isUnlocked = unlockList[i](unlockParmList[i]);
			if (!isUnlocked)
				return false;
		}
		return true;
	}

	public virtual bool checkRequirement()
	{
		for(int i = 0; i < requireList.Count; i++)
		{
			bool isMet = requireList[i](requireParmList[i]);

			if (!isMet)
				return false;
		}
		return true;
	}

	public virtual bool checkOrApplyCost(bool isChkCost)
	{
		checkingCost = isChkCost;
		for(int i = 0; i < costList.Count; i++)
		{
			bool hasEnough = costList[i](costParmList[i]);
			if (!hasEnough)
				return false;
		}
		return true;
	}

	protected virtual void setInitCost()
	{
		initCost = true;
		var wasCheckingCost = checkingCost;
		checkingCost = true;
		for(int i = 0; i < costList.Count; i++)
		{
			costList[i](costParmList[i]);
		}
		checkingCost = wasCheckingCost;
		initCost = false;

	}

	//checks for whether actions can be used or not
	public virtual bool checkDisable()
	{
		for(int i = 0; i < disableList.Count; i++)
		{
			bool isDisabled = disableList[i](disableParmList[i]);
			if (isDisabled)
				return true;
		}
		return false;
	}

	void Awake()
	{
		gameObject.tag = "Untagged";

		if (actionCount == 0)
			actionCount = 1;

	}

	//is called once
	private void initEffectFuncLists()
	{
		unlockList = new List< ActionFunc >();
		costList = new List< ActionFunc >();
		requireList = new List< ActionFunc >();
		effectList = new List< ActionFunc >();
		disableList = new List< ActionFunc >();
		unlockParmList = new List< string[] >();
		costParmList = new List< string[] >();
		requireParmList = new List< string[] >();
		effectParmList = new List< string[] >();
		disableParmList = new List< string[] >();
	}


	//sets up the funtions & parameters
	public void initAction(JObject item)
	{
		//init all from JSON
		actionId = item["id"].ToString();
		actionName = item["name"].ToString();
		categoryStr = item["category"].ToString();
		unlockStr = item["unlock"].ToString();
		costStr = item["cost"].ToString();
		requirementStr = item["requirement"].ToString();
		effectStr = item["effect"].ToString();
		disableStr = item["disable"].ToString();
		shortDesc = item["shortDesc"].ToString();
		effectDesc = item["effectDesc"].ToString();

		//processStrRemoveChars
		unlockStr = processStrRemoveChars(unlockStr);
		costStr = processStrRemoveChars(costStr);
		requirementStr = processStrRemoveChars(requirementStr);
		effectStr = processStrRemoveChars(effectStr);
		disableStr = processStrRemoveChars(disableStr);


		initEffectFuncLists();

		//process all strings into delegates (funcs) and parameters
		//action effect
		initFuncList(ref unlockStr, ref unlockList, ref unlockParmList);
		initFuncList(ref costStr, ref costList, ref costParmList);
		initFuncList(ref requirementStr, ref requireList, ref requireParmList);
		initFuncList(ref effectStr, ref effectList, ref effectParmList);
		initFuncList(ref disableStr, ref disableList, ref disableParmList);

		//this is not nessary but since we need it for rechecking validity after the new effect,
		//we need to pregetthis
		setInitCost();

	}

	private string processStrRemoveChars(string str)
	{
		str = string.Join(string.Empty, str.Split(new Char[] {'\r'} ));
		str = string.Join(string.Empty, str.Split(new Char[] {'\n'} ));
		return str;
	}

	private void initFuncList(ref string str, ref List< ActionFunc > afuncList, ref List< string[] > pList)
	{
		string[] funcs = str.Split(new Char[] {'#'} );

		print("start");
		for (int i = 0; i < funcs.Length; i ++)
			print(funcs[i]);

		for (int i = 0; i < funcs.Length; i ++)
		{
			string funcStr = funcs[i];


			string[] nameAndParms = funcStr.Split(new Char[] {':'} );
			print(nameAndParms[0]);
			string funcname = nameAndParms[0];


			string [] funcParm;

			//parm str can only exist if this format has :
			if (nameAndParms.Length > 1)
			{
				print(nameAndParms[1]);
				string pstr = nameAndParms[1];



				//let's get the params
				funcParm = pstr.Split(new Char[] {','} );
			}

			else
			{
				funcParm = new string[1];
			}


			//CARD LIST FUNCTIONS
			if (afuncList == unlockList)
			{
				// unlock
				mapStrToUnlockFunc(funcname);
			}
			else if (afuncList == costList)
			{	//cost
				mapStrToCostFunc(funcname);
			}
			else if (afuncList == requireList)
			{	//require
				mapStrToReqFunc(funcname);
			}
			else if (afuncList == effectList)
			{	
				//effect
				mapStrToEffectFunc(funcname);
			}
			else if (afuncList == disableList)
			{	//DISABLE
				mapStrToDisableFunc(funcname);
			}

			if (pList.Count < afuncList.Count)
				pList.Add(funcParm);
		}
		print(str);
		print("END LIST COUNT  " + afuncList.Count);
		print("END LIST COUNT  " + pList.Count);
	}

//card funcs
	private bool None(string[] parm)
	{
		return true;
	}

	private bool NoneF(string[] parm)
	{
		return false;
	}

	private bool Nil(string[] parm)
	{
		return true;
	}

	private bool Default(string[] parm)
	{
		return true;
	}

	private bool Locked(string[] parm)
	{
		return false;
	}

	private bool ActionCount(string[] parm)
	{
		string actionNameToCompare = parm[0];
		int timesNeeded = int.Parse(parm[1]);

		int timesUsed = ActionsManager.selfRef.var._cardUseCount[actionNameToCompare];

		if (timesUsed >= timesNeeded)
			return true;

		return false;
	}

	private bool ResearchDoneCount(string[] parm)
	{
		string actionNameToCompare = parm[0];
		int timesNeeded = int.Parse(parm[1]);

		int timesResearched;

		if (ActionsManager.selfRef.var._timesResearched.TryGetValue(actionNameToCompare, out timesResearched))
		{
			if (timesResearched >= timesNeeded)
				return true;
			return false;
		}
		return false;
	}


	private bool ReachedStage(string[] parm)
	{	
		int stageReq = int.Parse(parm[0]);
		if (SimManager.selfRef.var._stage == stageReq)
			return true;

		return false;

	}


	private bool ReachedTurn(string[] parm)
	{	

		int turnReq = int.Parse(parm[0]);



		if (turnReq == 1)
		{
			if (SimManager.selfRef.var._turnNum >= turnReq)
				return true;

			return false;
		}

		else if (SimManager.selfRef.var._turnNum + 1 >= turnReq && SimManager.selfRef.var._previousTurnData != null &&
			SimManager.selfRef.var._previousTurnData.Count > 0 )
			return true;

		return false;

	}



	private bool UnlockedByDegree(string[] parm)
	{	
		bool isUnlocked = ActionsManager.selfRef.isDCardUnlocked(actionName);
		return isUnlocked;
	}

	private bool G(string[] parm)
	{	
		int gCost = int.Parse(parm[0]);
		if (initCost )
			moneyCost += gCost;

		long newMoney = SimManager.selfRef.var._money - gCost - additionalCost;
		if (newMoney < 0)
			return false;

		if (!checkingCost)
			SimManager.selfRef.var._money -= gCost + additionalCost;

		return true;

	}

	private bool CostPerStore(string[] parm)
	{	
		int costPerStore = int.Parse(parm[0]);

		int gCost = costPerStore * SimManager.selfRef.var._store;
		long newMoney = SimManager.selfRef.var._money - gCost - additionalCost;
		if (newMoney < 0)
			return false;

		if (!checkingCost)
			SimManager.selfRef.var._money -= gCost + additionalCost;


		if (initCost )
			moneyCost += gCost;

		return true;

	}


	private bool CurrLaborLessThanMaxLabor(string[] parm)
	{	

		if (SimManager.selfRef.var._totalLabour< SimManager.selfRef.var._totalMaxLabour) 
		return true;

		_unuseableAckStr = "Current Labor is at its maximum capacity!";

		return false;


	}

	private bool CurrLaborNotOne(string[] parm)
	{	

		if (SimManager.selfRef.var._totalLabour> 1) 
		return true;

		_unuseableAckStr = "Current Labour is not at 1!";


		return false;


	}

	private bool OverSupply(string[] parm)
	{	
		if (
			SimManager.selfRef.var._totalSupplyOutput > SimManager.selfRef.var._totalDemand) 
			return true;

		_unuseableAckStr = "There isn't enough supply!";


		return false;


	}


	private bool CurrLaborMoreThanMaxLabor(string[] parm)
	{	

		if (SimManager.selfRef.var._totalLabour> SimManager.selfRef.var._totalMaxLabour) 
			return true;

		_unuseableAckStr = "Current labor is less than your max capacity!";


		return false;
	}

	private bool OnlyOneInEffect(string[] parm)
	{	
		bool isInResearch = ActionsManager.selfRef.checkIfCardIsInResearch(actionName);

		if (isInResearch)
		{
			_unuseableAckStr = "Only 1 of this card can be in effect at a time!";
			return false;
		}

		return true;
	}

	//EFFECTS
	#region EFFECTS
	private bool IncreLabor(string[] parm)
	{	
		int effectChange = int.Parse(parm[0]);
		SimManager.selfRef.var._individualLabour += effectChange;
		return true;

	}

	private bool IncreEmplyUpkeep(string[] parm)
	{
		int effectChange = int.Parse(parm[0]);
		SimManager.selfRef.var._labourUpkeep += effectChange;

		return true;

	}

	private bool IncreActionCost(string[] parm)
	{	
		string centralCardName = parm[0];
		int effectChange = int.Parse(parm[1]);

		GameObject targetCard = 
			ActionsManager.selfRef.var._allCardsList[centralCardName];
		ActionPropertiesMonoB apMono = targetCard.GetComponent<ActionPropertiesMonoB>();
		apMono.additionalCost += effectChange;
		return true;
	}

	private bool IncreMaxLabor(string[] parm)
	{
		SimManager.selfRef.var._individualMaxLabour += 
			int.Parse(parm[0]);

		return true;
	}
		
	private bool LoseProfit(string[] parm)
	{	
		int effectChange = int.Parse(parm[0]);

		return true;
	}

	private bool IncreStore(string[] parm)
	{	
		int effectChange = int.Parse(parm[0]);

		SimManager.selfRef.var._store += effectChange;
		return true;
	}

	private bool IncreDemand(string[] parm)
	{	

		int effectChange = int.Parse(parm[0]);
		SimManager.selfRef.var._individualDemand += effectChange;
		return true;
	}


	private bool DropRandDemand(string[] parm)
	{	
		int maxUp = int.Parse(parm[0]);

		int randomBonus = Mathf.FloorToInt(UnityEngine.Random.Range(0, maxUp));
		int effectChange = 100 * randomBonus;

		SimManager.selfRef.var._totalDemand -= effectChange;

		return true;
	}


	//enemy son worse for himself
	private bool IncreSelfCost(string[] parm)
	{
		additionalCost += int.Parse(parm[0]);

		return true;

	}

	private bool ResearchAndDevelopment(string[] parm)
	{
		int weeksNeeded = int.Parse(parm[0]);
		//add the currentcard use time
		weeksNeeded += ActionsManager.selfRef.var._cardUseCount[actionName];
		ActionsManager.selfRef.addCardToResearch(actionName, weeksNeeded);
		return true;
	}

	private bool ImproveCoffeeFarmerRelation(string[] parm)
	{
		return true;
	}

	private bool PatentMonopoly(string[] parm)
	{
		SimManager.selfRef.var._patentMonopoly = true;
		return true;
	}

	private bool SupplyOwnershipMonopoly(string[] parm)
	{
		SimManager.selfRef.var._ownershipMonopoly = true;
		return true;
	}
		
	private bool RevealChart(string[] parm)
	{	
		int chartEnum = int.Parse(parm[0]);

		return true;
	}

	private bool RevealPopDemo(string[] parm)
	{
		return true;
	}

	private bool RevealConsumpDemo(string[] parm)
	{
		return true;
	}


	private bool RevealCustomerStats(string[] parm)
	{
		return true;
	}

	private bool S2ReduceHappiness(string[] parm)
	{

		int effectChange = int.Parse(parm[0]);
		SimManager.selfRef.var._consumerHappiness -= effectChange;

		return true;
	}

	private bool ReduceCostOfProduction(string[] parm)
	{
		
		int effectChange = int.Parse(parm[0]);
		int percentageLeft = 100 - effectChange;
		int upkeep = SimManager.selfRef.var._upkeepPerStore * percentageLeft;
		upkeep /= 100;
		SimManager.selfRef.var._upkeepPerStore = upkeep;

		return true;
	}

	private bool IncreCust(string[] parm)
	{	
		int customerAdded = int.Parse(parm[0]);
		string age = parm[1];
		string dist = parm[2];
		string time = parm[3];

		DemographicObj targetDemoObj = 
			DemographicManager.selfRef.getDemoObj(age, dist, time);
		
		targetDemoObj.customers += customerAdded;
		return true;
	}


	private bool IncreLoyalty(string[] parm)
	{	
		int loyaltyAdded = int.Parse(parm[0]);

		string age = parm[1];
		string dist = parm[2];
		string time = parm[3];

		DemographicObj targetDemoObj = 
			DemographicManager.selfRef.getDemoObj(age, dist, time);
		
		targetDemoObj.loyalty += loyaltyAdded;
		return true;
	}

	private bool SetPrice(string[] parm)
	{	
		int priceset = int.Parse(parm[0]);
		string age = parm[1];
		string dist = parm[2];
		string time = parm[3];

		DemographicObj targetDemoObj = 
			DemographicManager.selfRef.getDemoObj(age, dist, time);
		
		targetDemoObj.price = priceset;
		return true;
	}

	private bool UnlockRandDegreeCard(string[] parm)
	{	
		int degree = int.Parse(parm[0]);
		int numOfCards = int.Parse(parm[1]);
		ActionsManager.selfRef.takeRandDCards(degree, numOfCards);

		return true;
	}

	private bool RevealSurvey(string[] parm)
	{
		int numToReveal = int.Parse(parm[0]);
		DemographicManager.selfRef.revealSurvey(numToReveal);
		DemographicManager.selfRef.prepareSurvey();
		return true;
	}

	private bool DurationEffect(string[] parm)
	{	
		//for dcards with effects that lasts for a period of time
		string age = parm[0];
		string dist = parm[1];
		string time = parm[2];
		string catToChange = parm[3];
		int value = int.Parse(parm[4]);
		int duration = int.Parse(parm[5]);
		string effectName = parm[6];

		DemographicManager.selfRef.
			addDurationEffect(age, dist, time, catToChange, value, duration, effectName);

		return true;
	}

	private bool DurationAfterEffect(string[] parm)
	{	
		string age = parm[0];
		string dist = parm[1];
		string time = parm[2];
		string catToChange = parm[3];
		int value = int.Parse(parm[4]);
		string effectName = parm[5];

		DemographicManager.selfRef.
			addDurationAfterEffect(age, dist, time, catToChange, value, effectName);

		return true;
	}

	private bool DurationHappy(string[] parm)
	{	
		int value = int.Parse(parm[0]);
		int duration = int.Parse(parm[1]);
		string effectName = parm[2];

		DemographicManager.selfRef.
			addDurationHappy(value, duration, effectName);

		return true;
	}

	private bool DurationAfterHappy(string[] parm)
	{	
		int value = int.Parse(parm[0]);
		string effectName = parm[1];

		DemographicManager.selfRef.
			addDurationHappyAfterEffect(value, effectName);

		return true;

	}
	#endregion

	private bool MaxActionsAllowed(string[] parm)
	{	
		int maxCt = int.Parse(parm[0]);

		int timesUsed = ActionsManager.selfRef.var._cardUseCount[actionName];
		if (timesUsed >= maxCt)
			return true;

		return false;

	}

	private bool ReachedStageD(string[] parm)
	{	
		int stageReq = int.Parse(parm[0]);
		if (SimManager.selfRef.var._stage == stageReq)
			return true;

		return false;

	}

	private bool AllSurveyRevealed(string[] parm)
	{	

		bool isAllsurveyRevealed = DemographicManager.selfRef.isEverySurveyRevealed();

		return isAllsurveyRevealed;

	}

	void addDelegateToList(ref ActionFunc del, ref List< ActionFunc > funcList)
	{
		try
		{
			if (del != null)
			{
				funcList.Add(del);
			}
		}
		catch (NullReferenceException)
		{
		}
	}

	void mapStrToUnlockFunc(string funcname)
	{
		ActionFunc del = null;

		if (funcname.Equals("Default"))
			del = new ActionFunc(Default);
		else if (funcname.Equals("Locked"))
			del = new ActionFunc(Locked);
		else if (funcname.Equals("ActionCount"))
			del = new ActionFunc(ActionCount);
		else if (funcname.Equals("ResearchDoneCount"))
			del = new ActionFunc(ResearchDoneCount);
		else if (funcname.Equals("ReachedStage"))
			del = new ActionFunc(ReachedStage);
		else if (funcname.Equals("ReachedTurn"))
			del = new ActionFunc(ReachedTurn);
		else if (funcname.Equals("UnlockedByDegree"))
			del = new ActionFunc(UnlockedByDegree);

		addDelegateToList(ref del, ref unlockList);


	}

	void mapStrToCostFunc(string funcname)
	{
		ActionFunc del = null;

		if (funcname.Equals("None"))
			del = new ActionFunc(None);
		else if (funcname.Equals("G"))
			del = new ActionFunc(G);
		else if (funcname.Equals("CostPerStore"))
			del = new ActionFunc(CostPerStore);


		addDelegateToList(ref del, ref costList);
	}

	void mapStrToReqFunc(string funcname)
	{
		ActionFunc del = null;

		if (funcname.Equals("None"))
			del = new ActionFunc(None);
		else if (funcname.Equals("CurrLaborLessThanMaxLabor"))
			del = new ActionFunc(CurrLaborLessThanMaxLabor);
		else if (funcname.Equals("CurrLaborMoreThanMaxLabor"))
			del = new ActionFunc(CurrLaborMoreThanMaxLabor);
		else if (funcname.Equals("OnlyOneInEffect"))
			del = new ActionFunc(OnlyOneInEffect);
		else if (funcname.Equals("CurrLaborNotOne"))
			del = new ActionFunc(CurrLaborNotOne);
		else if (funcname.Equals("OverSupply"))
			del = new ActionFunc(OverSupply);



		addDelegateToList(ref del, ref requireList);
	}

	void mapStrToEffectFunc(string funcname)
	{
		ActionFunc del = null;

		if (funcname.Equals("None"))
			del = new ActionFunc(None);
		else if (funcname.Equals("IncreLabor"))
			del = new ActionFunc(IncreLabor);
		else if (funcname.Equals("IncreEmplyUpkeep"))
			del = new ActionFunc(IncreEmplyUpkeep);
		else if (funcname.Equals("IncreActionCost"))
			del = new ActionFunc(IncreActionCost);
		else if (funcname.Equals("IncreMaxLabor"))
			del = new ActionFunc(IncreMaxLabor);
		else if (funcname.Equals("LoseProfit"))
			del = new ActionFunc(LoseProfit);
		else if (funcname.Equals("IncreStore"))
			del = new ActionFunc(IncreStore);
		else if (funcname.Equals("DropRandDemand"))
			del = new ActionFunc(DropRandDemand);
		else if (funcname.Equals("IncreDemand"))
			del = new ActionFunc(IncreDemand);
		else if (funcname.Equals("IncreSelfCost"))
			del = new ActionFunc(IncreSelfCost);
		else if (funcname.Equals("ResearchAndDevelopment"))
			del = new ActionFunc(ResearchAndDevelopment);
		else if (funcname.Equals("PatentMonopoly"))
			del = new ActionFunc(PatentMonopoly);
		else if (funcname.Equals("SupplyOwnershipMonopoly"))
			del = new ActionFunc(SupplyOwnershipMonopoly);
		else if (funcname.Equals("RevealPopDemo"))
			del = new ActionFunc(RevealPopDemo);
		else if (funcname.Equals("RevealConsumpDemo"))
			del = new ActionFunc(RevealConsumpDemo);
		else if (funcname.Equals("RevealCustomerStats"))
			del = new ActionFunc(RevealCustomerStats);
		else if (funcname.Equals("IncreLoyalty"))
			del = new ActionFunc(IncreLoyalty);
		else if (funcname.Equals("IncreCust"))
			del = new ActionFunc(IncreCust);
		else if (funcname.Equals("SetPrice"))
			del = new ActionFunc(SetPrice);
		else if (funcname.Equals("S2ReduceHappiness"))
			del = new ActionFunc(S2ReduceHappiness);
		else if (funcname.Equals("ReduceCostOfProduction"))
			del = new ActionFunc(ReduceCostOfProduction);
		else if (funcname.Equals("UnlockRandDegreeCard"))
			del = new ActionFunc(UnlockRandDegreeCard);
		
		else if (funcname.Equals("RevealSurvey"))
			del = new ActionFunc(RevealSurvey);
		else if (funcname.Equals("DurationEffect"))
			del = new ActionFunc(DurationEffect);
		else if (funcname.Equals("DurationAfterEffect"))
			del = new ActionFunc(DurationAfterEffect);
		else if (funcname.Equals("DurationHappy"))
			del = new ActionFunc(DurationHappy);
		else if (funcname.Equals("DurationAfterHappy"))
			del = new ActionFunc(DurationAfterHappy);



		addDelegateToList(ref del, ref effectList);
	}


	void mapStrToDisableFunc(string funcname)
	{
		ActionFunc del = null;

		if (funcname.Equals("None"))
			del = new ActionFunc(NoneF);
		else if (funcname.Equals("MaxActionsAllowed"))
			del = new ActionFunc(MaxActionsAllowed);
		else if (funcname.Equals("ReachedStage"))
			del = new ActionFunc(ReachedStageD);
		else if (funcname.Equals("AllSurveyRevealed"))
			del = new ActionFunc(AllSurveyRevealed);

		addDelegateToList(ref del, ref disableList);
	}

}
