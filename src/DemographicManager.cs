using UnityEngine;
using System.Collections.Generic ;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq ;

[DisallowMultipleComponent()]

public class DemographicManager : MonoBehaviour {
	
	/* ONLY FOR DEMOGRAPHIC SURVEY DATA! */

	public enum SurveyType{
		AgePopCust      = 0 ,
		AgeConsump      = 1 ,
		AgeLoyal        = 2,
		TimeAgeConsump  = 3 ,
	}

	public enum DistrictName{
		Finance = 0 ,
		Retail = 1,
		Residential = 2,
		none = 3 ,
	}

	private static DemographicManager _selfRef ;
	public static DemographicManager selfRef { 
		get {
			return _selfRef ; 
		}
	}

	public readonly string _ageYouthKey  = "Youth" ;
	public readonly string _ageSeniorKey = "Senior" ;
	public readonly string _ageAdultKey  = "Adult" ;
	public readonly string _distRetailKey  = "Retail" ;
	public readonly string _distResKey     = "Residential" ;
	public readonly string _distFinKey     = "Finance" ;
	public readonly string _timePeakKey    = "Peak" ;
	public readonly string _timeNonPeakKey = "NonPeak" ;

	#region Data Setup;

	public List<DemographicObj> demoList ;
	public List<DemographicChangedObj> _changedDemoList ;
	public List<DemographicChangedObj> _effectFinishedList ; // effect that finished
	public List<string> _effectNameFinishedList;

	private Dictionary<string,int> _timeConsumer     ;
	private Dictionary<string,int> _agePopulation    ;
	private Dictionary<string,int> _ageConsumption   ;
	private Dictionary<string,int> _geographicPopulation ;
	private Dictionary<string,int> _geographicConsumption;

	private void initDict(){

		_timeConsumer      = new Dictionary<string, int> () ;
		_agePopulation     = new Dictionary<string, int> () ;
		_ageConsumption    = new Dictionary<string, int> () ;
		_geographicPopulation  = new Dictionary<string, int> () ;
		_geographicConsumption = new Dictionary<string, int> () ;
	}

	private void initAllDemoGroup(){

		calTimeConsumer()   	 ;
		calAgePopulation()  	 ;
		calAgeConsumption() 	 ;
		calGeographicPopulation() ;
		calGeographicConsumption();
	}

	#endregion;

	#region Duration effect;

	private SurveyType _currSurveyType = SurveyType.AgePopCust;

	public SurveyType currSurveyType {
		get {
			return _currSurveyType ;
		}
	}

	public void addDurationEffect(string age,string dist,string time,string catToChange,int value,int duration,string effectname){
		
		DemographicObj currObj = getDemoObj(age,dist,time) ;
		DemographicChangedObj newEffect = new DemographicChangedObj(currObj) ;
		currObj.updateDemObj(catToChange, value);
		newEffect.setChanged(currObj);
		newEffect.setDelta()   ;
		newEffect._duration = duration ;
		newEffect._effectName = effectname ;
			
		_changedDemoList.Add(newEffect) ;
	}

	public void addDurationHappy(int value,int duration,string effectname){
		DemographicChangedObj newEffect = new DemographicChangedObj(SimManager.selfRef.var._consumerHappiness);
		SimManager.selfRef.var._consumerHappiness = value ;
		newEffect.setChanged(value) ;
		newEffect.setDelta(value)   ;
		newEffect._duration = duration ;
		newEffect._effectName = effectname ;
		
		_changedDemoList.Add(newEffect) ;
	}

	public void updateDurationEffectCurrData(){
		if (_changedDemoList.Count == 0) {
			return ;
		}

		for (int i = 0 ; i < _changedDemoList.Count ; i++) {	
			DemographicChangedObj effect = _changedDemoList[i] ;
			if (!effect._forHappiness){
				DemographicObj currObj = getDemoObj(effect._ageGroup ,effect._district ,effect._time );
				effect.setCurrent(currObj);
			}else{
				effect.setCurrent(SimManager.selfRef.var._consumerHappiness);
			}
		}
	}

	public void updateDurationEffectDuration(){
		if (_changedDemoList.Count == 0) {
			return ;
		}
		
		for (int i = 0 ; i < _changedDemoList.Count ; i++) {
			_changedDemoList[i]._duration -- ;
		}
	}

	public void checkDurationEnd(){
		if (_changedDemoList.Count == 0) {
			return ;
		}
		_effectFinishedList.Clear() ;
		List<DemographicChangedObj> removeList = new List<DemographicChangedObj>();
		
		for (int i = 0 ; i < _changedDemoList.Count ; i++) {
			DemographicChangedObj currEffect = _changedDemoList[i] ;
			if (currEffect._duration <= 0){
				if (!currEffect._forHappiness){
					DemographicObj currObj = getDemoObj(currEffect._ageGroup , currEffect._district , currEffect._time ) ;
					currEffect.removeEffect(ref currObj);
					_effectFinishedList.Add(currEffect) ;
					removeList.Add(currEffect) ;
				}else{
					int currHappiness = SimManager.selfRef.var._consumerHappiness ;
					currEffect.removeEffect(ref currHappiness);
					SimManager.selfRef.var._consumerHappiness = currHappiness ;
					_effectFinishedList.Add(currEffect) ;
					removeList.Add(currEffect) ;
				}
			}
		}
		
		while ( removeList.Count > 0){
			DemographicChangedObj effect = removeList[0] ;
			removeList.Remove(effect) ;
			_changedDemoList.Remove(effect) ;
		}
	}

	public bool checkDurationEnd(string actionName){
		if (_changedDemoList.Count == 0) {
			return false;
		}
		for (int j = 0 ; j < _changedDemoList.Count ; j++) {
			if (_changedDemoList[j]._duration <= 0 && _changedDemoList[j]._effectName == actionName) {
				_changedDemoList.Remove(_changedDemoList[j]);
				return true ;
			}
		}
		return false ;
	}

	#region After effect;

	private List<DemoDurrAfterEffectObj> _demoAfterEffList ;

	public void addDurationAfterEffect(string age,string dist,string time,string catToChange,int value,string effectname){

		DemoDurrAfterEffectObj newAfterEffect = new DemoDurrAfterEffectObj(age,dist,time,catToChange, value,effectname);

		_demoAfterEffList.Add(newAfterEffect);
	}
	
	public void addDurationHappyAfterEffect(int value,string effectname){
		
		DemoDurrAfterEffectObj newAfterEffect = new DemoDurrAfterEffectObj(value,effectname);
		
		_demoAfterEffList.Add(newAfterEffect);
	}
	
	public void applyDurationAfterEffect(){

		List<string> effNameFinishedList = new List<string>();
		for (int i = 0 ; i < _effectFinishedList.Count ; i++){
			string currName = _effectFinishedList[i]._effectName ;
			if (!effNameFinishedList.Contains(currName)){
				effNameFinishedList.Add(currName);
			}
		}

		List<DemoDurrAfterEffectObj> removeList = new List<DemoDurrAfterEffectObj>() ;
		for (int j = 0 ; j < effNameFinishedList.Count ; j ++ ){
			string currEffName = effNameFinishedList[j] ;
			List<DemoDurrAfterEffectObj> currAfterEffList = getAfterEffList(currEffName) ;
			for (int k = 0 ; k < currAfterEffList.Count ; k ++){

				DemoDurrAfterEffectObj currAfterEff = currAfterEffList[k];
				if (!currAfterEff._forHappiness){
					DemographicObj currObj = getDemoObj(currAfterEff._age,currAfterEff._dist,currAfterEff._time);
					currObj.updateDemObj(currAfterEff._catToChange, currAfterEff._value);
					removeList.Add(currAfterEff);
				}else{
					SimManager.selfRef.var._consumerHappiness = currAfterEff._happiness ;
					removeList.Add(currAfterEff);
				}
			}
		}

		while (removeList.Count > 0){
			_demoAfterEffList.Remove(removeList[0]);
			removeList.RemoveAt(0);
		}
	}

	private List<DemoDurrAfterEffectObj> getAfterEffList(string effname){
		List<DemoDurrAfterEffectObj> returnList = new List<DemoDurrAfterEffectObj>();
		for (int i = 0 ; i < _demoAfterEffList.Count ; i ++){
			if (_demoAfterEffList[i]._effectname == effname){
				returnList.Add(_demoAfterEffList[i]);
			}
		}
		return returnList ;
	}

	#endregion;

	private int _currDurationEffectIx = 0 ;
	private readonly string MsgDurationEffectFinishAck = "[effectname] is now over!" ;
	private readonly string KeyFinishEffectName = "[effectname]" ;
	private readonly string KeyEffECommerce   = "ECommerce" ;
	private readonly string KeyEffBuy2GetFree = "PopulationUpgrade" ;

	public void startDurationEffectAck(){

		if (_currDurationEffectIx == 0) {
			_effectNameFinishedList.Clear();
			for (int i = 0 ; i < _effectFinishedList.Count ; i++){
				if (!_effectNameFinishedList.Contains(_effectFinishedList[i]._effectName)){
					_effectNameFinishedList.Add(_effectFinishedList[i]._effectName);
				}
			}
			_effectFinishedList.Clear() ;
		}

		if (_currDurationEffectIx >= _effectNameFinishedList.Count){
			_currDurationEffectIx = 0 ;
			EventDirectorManager.selfRef.finishEffectFinishAck();
			return ;
		}

		string currEffectName = _effectNameFinishedList[_currDurationEffectIx] ;

		string dLogId = getDurAffEffDLogId(currEffectName);

		DialougueManager.selfRef.startInfoDurEffDLog(dLogId ,true);
		_currDurationEffectIx ++;
	}

	private string getDurAffEffDLogId(string effname){
		
		string dLogId = string.Empty;

		if (effname == KeyEffECommerce) {
			dLogId = "D(online_e_commerce_effect)";
		} else if (effname == KeyEffBuy2GetFree) {
			dLogId = "D(buy_2_get_1_free_effect)";
		}

		return dLogId ;
	}
	
	#endregion;

	#region Survey Ending;

	public void revealSurvey(int numToReveal){

		if (_currSurveyType == SurveyType.AgePopCust) {
			revealAgePopCust(numToReveal);
		} else if (_currSurveyType == SurveyType.AgeConsump || _currSurveyType == SurveyType.AgeLoyal) {
			revealAgeConsumpLoyal(numToReveal);
		} else if (_currSurveyType == SurveyType.TimeAgeConsump) {
			revealTimeAgeConsump(numToReveal) ;
		}

		SurveyPanelManager.selfRef.setSurveyType(_currSurveyType);

		this._currSurveyType ++ ;

		if (_currSurveyType == SurveyType.AgeLoyal) {
			_currSurveyType ++ ;
		}

		int numOfSurveyType = GameUtil.getEnumCount<DemographicManager.SurveyType>();
		if ((int)_currSurveyType >= numOfSurveyType) {
			_currSurveyType = SurveyType.AgePopCust;
		}
		if (_currSurveyType < 0) {
			_currSurveyType = (SurveyType)(numOfSurveyType - 1);
		}
	}

	private void revealAgePopCust( int numToReveal ){
		for (int i = 0; i < numToReveal; i++) {
			string randKey = this.getRandHidKeys(ref _hidAgePopCust );
			if (randKey != string.Empty){
				_hidAgePopCust.Remove( randKey );
			}
		}
	}

	private void revealAgeConsumpLoyal( int numToReveal ){
		for (int i = 0; i < numToReveal; i++) {
			string randKey = this.getRandHidKeys(ref _hidAgeConsumpLoyal );
			if (randKey != string.Empty){
				_hidAgeConsumpLoyal.Remove( randKey );
			}
		}
	}

	private void revealTimeAgeConsump( int numToReveal ){
		for (int i = 0; i < numToReveal; i++) {
			string randKey = this.getRandHidKeys(ref _ageToHide );
			if (randKey != string.Empty){
				_ageToHide.Remove( randKey );
			}
		}
	}

	public void prepareSurvey(){
		_doneSurvey = true ;
	}

	public void finishSurvey(){
		_doneSurvey = false ;
	}

	public bool getDoneSurvey(){
		return _doneSurvey ;
	}
	private bool _doneSurvey = false ;

	private string getRandHidKeys(ref List<string> hidList) {
		
		if (hidList.Count == 0) {
			return string.Empty;
		}
		int ix = UnityEngine.Random.Range (0, hidList.Count);
		return hidList [ix];
	}

	private string getRandAgeHidKeys(ref List<string> hidList){
		
		List<string> ageList = new List<string>() ;

		if (hidList.Contains(_ageYouthKey)){
			ageList.Add(_ageYouthKey);
		}

		if (hidList.Contains(_ageAdultKey)){
			ageList.Add(_ageAdultKey);
		}

		if (hidList.Contains(_ageSeniorKey)){
			ageList.Add(_ageSeniorKey);
		}

		if (ageList.Count == 0){
			return string.Empty ;
		}
		int ix = UnityEngine.Random.Range(0,ageList.Count) ;

		return ageList[ix] ;
	}

	private string getRandTimeHidKeys(ref List<string> hidList){
		
		List<string> timeList = new List<string>() ;
		
		if (hidList.Contains(_timeNonPeakKey)){
			timeList.Add(_timeNonPeakKey);
		}
		
		if (hidList.Contains(_timePeakKey)){
			timeList.Add(_timePeakKey);
		}
		
		if (timeList.Count == 0){
			return string.Empty ;
		}
		int ix = UnityEngine.Random.Range(0,timeList.Count) ;
		
		return timeList[ix] ;
	}

	// HIDDEN DEMO FOR SURVEY CALCULATION
	public List<string> _hidAgePopCust ;
	public List<string> _hidAgeConsumpLoyal ;
	public List<string> _hidAgeTimeConsump ;

	private void initDistrictDict(){
		List<string> ageKeyList = new List<string>();
		ageKeyList.Add(_ageYouthKey);
		ageKeyList.Add(_ageAdultKey);
		ageKeyList.Add(_ageSeniorKey);

		List<string> timeKeyList = new List<string> ();
		timeKeyList.Add(_timePeakKey);
		timeKeyList.Add(_timeNonPeakKey);

		_hidAgePopCust = new List<string>(ageKeyList) ;
		_hidAgeConsumpLoyal = new List<string>(ageKeyList) ;

		_ageToHide = new List<string>(ageKeyList) ; // survey
		_hidAgeTimeConsump = new List<string>(timeKeyList) ;
	}

	public bool isEverySurveyRevealed(){
		bool ageCust = _hidAgePopCust.Count == 0 ;
		bool ageLoyal = _hidAgeConsumpLoyal.Count == 0 ;
		bool surveyEnd = _ageToHide.Count == 0 ;
		return ageCust && ageLoyal && surveyEnd ;
	}

	public Dictionary<string,int> _agePopulationFinance ;
	public Dictionary<string,int> _agePopulationRetail  ;
	public Dictionary<string,int> _agePopulationResidential;

	public Dictionary<string,int> _ageCustomersFinance ;
	public Dictionary<string,int> _ageCustomersRetail ;
	public Dictionary<string,int> _ageCustomersResidential ;

	public Dictionary<string,int> _ageConsumptionFinance ;
	public Dictionary<string,int> _ageConsumptionRetail ;
	public Dictionary<string,int> _ageConsumptionResidential ;

	public Dictionary<string,int> _ageLoyaltyFinance ;
	public Dictionary<string,int> _ageLoyaltyRetail ;
	public Dictionary<string,int> _ageLoyaltyResidential ;

	public void calAllDistrictData(){
		calAgePopData();
		calAgeCustData();
		calAgeConsumpData() ;
		calAgeLoyaltyData() ;
		calAgeTimeConsumpData() ;
	}

	private void calAgePopData(){
		if (_agePopulationFinance == null){
			_agePopulationFinance = new Dictionary<string, int>();
		}
		if (_agePopulationRetail == null){
			_agePopulationRetail = new Dictionary<string, int>();
		}
		if (_agePopulationResidential == null){
			_agePopulationResidential = new Dictionary<string, int>();
		}
		_agePopulationFinance.Clear();
		_agePopulationRetail.Clear();
		_agePopulationResidential.Clear();
		
		for (int i = 0 ; i < demoList.Count ; i ++){
			DemographicObj currObj = demoList[i];
			if (currObj.district == _distFinKey){
				int popVal ;
				if (_agePopulationFinance.TryGetValue(currObj.ageGroup,out popVal)){
					popVal += currObj.population ;
					_agePopulationFinance.Remove(currObj.ageGroup) ;
					_agePopulationFinance.Add(currObj.ageGroup,popVal);
				}else{
					_agePopulationFinance.Add(currObj.ageGroup,currObj.population);
				}
			}else if (currObj.district == _distResKey){
				int popVal ;
				if (_agePopulationResidential.TryGetValue(currObj.ageGroup,out popVal)){
					popVal += currObj.population ;
					_agePopulationResidential.Remove(currObj.ageGroup) ;
					_agePopulationResidential.Add(currObj.ageGroup,popVal);
				}else{
					_agePopulationResidential.Add(currObj.ageGroup,currObj.population);
				}
			}else if (currObj.district == _distRetailKey){
				int popVal ;
				if (_agePopulationRetail.TryGetValue(currObj.ageGroup,out popVal)){
					popVal += currObj.population ;
					_agePopulationRetail.Remove(currObj.ageGroup) ;
					_agePopulationRetail.Add(currObj.ageGroup,popVal);
				}else{
					_agePopulationRetail.Add(currObj.ageGroup,currObj.population);
				}
			}
		}
	}

	private void calAgeCustData(){
		
		if (_ageCustomersFinance == null){
			_ageCustomersFinance = new Dictionary<string, int>();
		}
		if (_ageCustomersRetail == null){
			_ageCustomersRetail = new Dictionary<string, int>();
		}
		if (_ageCustomersResidential == null){
			_ageCustomersResidential = new Dictionary<string, int>();
		}
		_ageCustomersFinance.Clear();
		_ageCustomersRetail.Clear();
		_ageCustomersResidential.Clear();
		
		for (int i = 0 ; i < demoList.Count ; i ++){
			DemographicObj currObj = demoList[i];
			if (currObj.district == _distFinKey){
				int custVal ;
				if (_ageCustomersFinance.TryGetValue(currObj.ageGroup,out custVal)){
					custVal += currObj.customers ;
					_ageCustomersFinance.Remove(currObj.ageGroup) ;
					_ageCustomersFinance.Add(currObj.ageGroup,custVal);
				}else{
					_ageCustomersFinance.Add(currObj.ageGroup,currObj.customers);
				}
			}else if (currObj.district == _distResKey){
				int custVal ;
				if (_ageCustomersResidential.TryGetValue(currObj.ageGroup,out custVal)){
					custVal += currObj.customers ;
					_ageCustomersResidential.Remove(currObj.ageGroup) ;
					_ageCustomersResidential.Add(currObj.ageGroup,custVal);
				}else{
					_ageCustomersResidential.Add(currObj.ageGroup,currObj.customers);
				}
			}else if (currObj.district == _distRetailKey){
				int custVal ;
				if (_ageCustomersRetail.TryGetValue(currObj.ageGroup,out custVal)){
					custVal += currObj.customers ;
					_ageCustomersRetail.Remove(currObj.ageGroup) ;
					_ageCustomersRetail.Add(currObj.ageGroup,custVal);
				}else{
					_ageCustomersRetail.Add(currObj.ageGroup,currObj.customers);
				}
			}
		}
	}

	private void calAgeConsumpData(){
		if (_ageConsumptionFinance == null){
			_ageConsumptionFinance = new Dictionary<string, int>();
		}
		if (_ageConsumptionRetail == null){
			_ageConsumptionRetail = new Dictionary<string, int>();
		}
		if (_ageConsumptionResidential == null){
			_ageConsumptionResidential = new Dictionary<string, int>();
		}
		_ageConsumptionFinance.Clear();
		_ageConsumptionRetail.Clear();
		_ageConsumptionResidential.Clear();

		for (int i = 0 ; i < demoList.Count ; i ++){
			DemographicObj currObj = demoList[i];
			if (currObj.district == _distFinKey){
				int consumpVal ;
				if (_ageConsumptionFinance.TryGetValue(currObj.ageGroup,out consumpVal)){
					consumpVal += currObj.coffeeSold ;
					_ageConsumptionFinance.Remove(currObj.ageGroup) ;
					_ageConsumptionFinance.Add(currObj.ageGroup,consumpVal);
				}else{
					_ageConsumptionFinance.Add(currObj.ageGroup,currObj.coffeeSold);
				}
			}else if (currObj.district == _distResKey){
				int consumpVal ;
				if (_ageConsumptionResidential.TryGetValue(currObj.ageGroup,out consumpVal)){
					consumpVal += currObj.coffeeSold ;
					_ageConsumptionResidential.Remove(currObj.ageGroup) ;
					_ageConsumptionResidential.Add(currObj.ageGroup,consumpVal);
				}else{
					_ageConsumptionResidential.Add(currObj.ageGroup,currObj.coffeeSold);
				}
			}else if (currObj.district == _distRetailKey){
				int consumpVal ;
				if (_ageConsumptionRetail.TryGetValue(currObj.ageGroup,out consumpVal)){
					consumpVal += currObj.coffeeSold ;
					_ageConsumptionRetail.Remove(currObj.ageGroup) ;
					_ageConsumptionRetail.Add(currObj.ageGroup,consumpVal);
				}else{
					_ageConsumptionRetail.Add(currObj.ageGroup,currObj.coffeeSold);
				}
			}
		}
	}

	private void calAgeLoyaltyData(){
		if (_ageLoyaltyFinance == null){
			_ageLoyaltyFinance = new Dictionary<string, int>();
		}
		if (_ageLoyaltyRetail == null){
			_ageLoyaltyRetail = new Dictionary<string, int>();
		}
		if (_ageLoyaltyResidential == null){
			_ageLoyaltyResidential = new Dictionary<string, int>();
		}
		_ageLoyaltyFinance.Clear();
		_ageLoyaltyRetail.Clear();
		_ageLoyaltyResidential.Clear();
		
		for (int i = 0 ; i < demoList.Count ; i ++){
			DemographicObj currObj = demoList[i];
			if (currObj.district == _distFinKey){
				int loyalVal ;
				if (_ageLoyaltyFinance.TryGetValue(currObj.ageGroup,out loyalVal)){
					loyalVal += currObj.loyalty ;
					_ageLoyaltyFinance.Remove(currObj.ageGroup) ;
					_ageLoyaltyFinance.Add(currObj.ageGroup,loyalVal);
				}else{
					_ageLoyaltyFinance.Add(currObj.ageGroup,currObj.loyalty);
				}
			}else if (currObj.district == _distResKey){
				int loyalVal ;
				if (_ageLoyaltyResidential.TryGetValue(currObj.ageGroup,out loyalVal)){
					loyalVal += currObj.loyalty ;
					_ageLoyaltyResidential.Remove(currObj.ageGroup) ;
					_ageLoyaltyResidential.Add(currObj.ageGroup,loyalVal);
				}else{
					_ageLoyaltyResidential.Add(currObj.ageGroup,currObj.loyalty);
				}
			}else if (currObj.district == _distRetailKey){
				int loyalVal ;
				if (_ageLoyaltyRetail.TryGetValue(currObj.ageGroup,out loyalVal)){
					loyalVal += currObj.loyalty ;
					_ageLoyaltyRetail.Remove(currObj.ageGroup) ;
					_ageLoyaltyRetail.Add(currObj.ageGroup,loyalVal);
				}else{
					_ageLoyaltyRetail.Add(currObj.ageGroup,currObj.loyalty);
				}
			}
		}
	}

	public Dictionary<string,int> _youthTimeConsumpFinance ;
	public Dictionary<string,int> _adultTimeConsumpFinance ;
	public Dictionary<string,int> _seniorTimeConsumpFinance ;
	public Dictionary<string,int> _youthTimeConsumpRetail ;
	public Dictionary<string,int> _adultTimeConsumpRetail ;
	public Dictionary<string,int> _seniorTimeConsumpRetail ;
	public Dictionary<string,int> _youthTimeConsumpResidential ;
	public Dictionary<string,int> _adultTimeConsumpResidential ;
	public Dictionary<string,int> _seniorTimeConsumpResidential ;

	public List<string> _ageToHide ;

	private void calAgeTimeConsumpData(){
		if (_youthTimeConsumpFinance == null){
			_youthTimeConsumpFinance = new Dictionary<string, int>();
		}
		if (_adultTimeConsumpFinance == null){
			_adultTimeConsumpFinance = new Dictionary<string, int>();
		}
		if (_seniorTimeConsumpFinance == null){
			_seniorTimeConsumpFinance = new Dictionary<string, int>();
		}
		_youthTimeConsumpFinance.Clear();
		_adultTimeConsumpFinance.Clear();
		_seniorTimeConsumpFinance.Clear();

		if (_youthTimeConsumpRetail == null){
			_youthTimeConsumpRetail = new Dictionary<string, int>();
		}
		if (_adultTimeConsumpRetail == null){
			_adultTimeConsumpRetail = new Dictionary<string, int>();
		}
		if (_seniorTimeConsumpRetail == null){
			_seniorTimeConsumpRetail = new Dictionary<string, int>();
		}
		_youthTimeConsumpRetail.Clear();
		_adultTimeConsumpRetail.Clear();
		_seniorTimeConsumpRetail.Clear();

		if (_youthTimeConsumpResidential == null){
			_youthTimeConsumpResidential = new Dictionary<string, int>();
		}
		if (_adultTimeConsumpResidential == null){
			_adultTimeConsumpResidential = new Dictionary<string, int>();
		}
		if (_seniorTimeConsumpResidential == null){
			_seniorTimeConsumpResidential = new Dictionary<string, int>();
		}
		_youthTimeConsumpResidential.Clear();
		_adultTimeConsumpResidential.Clear();
		_seniorTimeConsumpResidential.Clear();
		
		for (int i = 0 ; i < demoList.Count ; i ++){
			DemographicObj currObj = demoList[i];
			if (currObj.district == _distFinKey){
				if (currObj.ageGroup == _ageYouthKey){
					int timeConsumpVal ;
					if (_youthTimeConsumpFinance.TryGetValue(currObj.time,out timeConsumpVal)){
						timeConsumpVal += currObj.coffeeSold ;
						_youthTimeConsumpFinance.Remove(currObj.time) ;
						_youthTimeConsumpFinance.Add(currObj.time,timeConsumpVal);
					}else{
						_youthTimeConsumpFinance.Add(currObj.time,currObj.coffeeSold);
					}
				}else if (currObj.ageGroup == _ageAdultKey){
					int timeConsumpVal ;
					if (_adultTimeConsumpFinance.TryGetValue(currObj.time,out timeConsumpVal)){
						timeConsumpVal += currObj.coffeeSold ;
						_adultTimeConsumpFinance.Remove(currObj.time) ;
						_adultTimeConsumpFinance.Add(currObj.time,timeConsumpVal);
					}else{
						_adultTimeConsumpFinance.Add(currObj.time,currObj.coffeeSold);
					}
				}else if (currObj.ageGroup == _ageSeniorKey){
					int timeConsumpVal ;
					if (_seniorTimeConsumpFinance.TryGetValue(currObj.time,out timeConsumpVal)){
						timeConsumpVal += currObj.coffeeSold ;
						_seniorTimeConsumpFinance.Remove(currObj.time) ;
						_seniorTimeConsumpFinance.Add(currObj.time,timeConsumpVal);
					}else{
						_seniorTimeConsumpFinance.Add(currObj.time,currObj.coffeeSold);
					}
				}
			}else if (currObj.district == _distResKey){
				if (currObj.ageGroup == _ageYouthKey){
					int timeConsumpVal ;
					if (_youthTimeConsumpResidential.TryGetValue(currObj.time,out timeConsumpVal)){
						timeConsumpVal += currObj.coffeeSold ;
						_youthTimeConsumpResidential.Remove(currObj.time) ;
						_youthTimeConsumpResidential.Add(currObj.time,timeConsumpVal);
					}else{
						_youthTimeConsumpResidential.Add(currObj.time,currObj.coffeeSold);
					}
				}else if (currObj.ageGroup == _ageAdultKey){
					int timeConsumpVal ;
					if (_adultTimeConsumpResidential.TryGetValue(currObj.time,out timeConsumpVal)){
						timeConsumpVal += currObj.coffeeSold ;
						_adultTimeConsumpResidential.Remove(currObj.time) ;
						_adultTimeConsumpResidential.Add(currObj.time,timeConsumpVal);
					}else{
						_adultTimeConsumpResidential.Add(currObj.time,currObj.coffeeSold);
					}
				}else if (currObj.ageGroup == _ageSeniorKey){
					int timeConsumpVal ;
					if (_seniorTimeConsumpResidential.TryGetValue(currObj.time,out timeConsumpVal)){
						timeConsumpVal += currObj.coffeeSold ;
						_seniorTimeConsumpResidential.Remove(currObj.time) ;
						_seniorTimeConsumpResidential.Add(currObj.time,timeConsumpVal);
					}else{
						_seniorTimeConsumpResidential.Add(currObj.time,currObj.coffeeSold);
					}
				}
			}else if (currObj.district == _distRetailKey){
				if (currObj.ageGroup == _ageYouthKey){
					int timeConsumpVal ;
					if (_youthTimeConsumpRetail.TryGetValue(currObj.time,out timeConsumpVal)){
						timeConsumpVal += currObj.coffeeSold ;
						_youthTimeConsumpRetail.Remove(currObj.time) ;
						_youthTimeConsumpRetail.Add(currObj.time,timeConsumpVal);
					}else{
						_youthTimeConsumpRetail.Add(currObj.time,currObj.coffeeSold);
					}
				}else if (currObj.ageGroup == _ageAdultKey){
					int timeConsumpVal ;
					if (_adultTimeConsumpRetail.TryGetValue(currObj.time,out timeConsumpVal)){
						timeConsumpVal += currObj.coffeeSold ;
						_adultTimeConsumpRetail.Remove(currObj.time) ;
						_adultTimeConsumpRetail.Add(currObj.time,timeConsumpVal);
					}else{
						_adultTimeConsumpRetail.Add(currObj.time,currObj.coffeeSold);
					}
				}else if (currObj.ageGroup == _ageSeniorKey){
					int timeConsumpVal ;
					if (_seniorTimeConsumpRetail.TryGetValue(currObj.time,out timeConsumpVal)){
						timeConsumpVal += currObj.coffeeSold ;
						_seniorTimeConsumpRetail.Remove(currObj.time) ;
						_seniorTimeConsumpRetail.Add(currObj.time,timeConsumpVal);
					}else{
						_seniorTimeConsumpRetail.Add(currObj.time,currObj.coffeeSold);
					}
				}
			}
		}
	}

	private void calTimeConsumer(){
		if (_timeConsumer == null){
			_timeConsumer = new Dictionary<string, int>();
		}
		_timeConsumer.Clear();
		string keyNonPeak = "NonPeak" ;
		string keyPeak    = "Peak" ;

		int nonPeakCustomerCount = 0 ;
		int peakCustomerCount    = 0 ;

		for (int i = 0 ; i < demoList.Count ; i++){
			DemographicObj currObj = demoList[i];
			if (currObj.time == keyNonPeak){
				nonPeakCustomerCount += currObj.customers ;
			}else if (currObj.time == keyPeak){
				peakCustomerCount += currObj.customers ;
			}
		}
		_timeConsumer.Add(keyNonPeak,nonPeakCustomerCount);
		_timeConsumer.Add(keyPeak,peakCustomerCount);
	}

	private void calAgePopulation(){
		if (_agePopulation == null){
			_agePopulation = new Dictionary<string, int>();
		}
		_agePopulation.Clear();
		string keyYouth  = "Youth" ;
		string keyAdult  = "Adult" ;
		string keySenior = "Senior" ;

		int youthCount  = 0 ;
		int adultCount  = 0 ;
		int seniorCount = 0 ;

		for (int i = 0 ; i < demoList.Count ; i++){
			DemographicObj currObj = demoList[i];
			if (currObj.ageGroup == keyYouth){
				youthCount += currObj.population ;
			}else if (currObj.ageGroup == keyAdult){
				adultCount += currObj.population ;
			}else if (currObj.ageGroup == keySenior){
				seniorCount += currObj.population ;
			}
		}

		_agePopulation.Add(keyYouth,youthCount);
		_agePopulation.Add(keyAdult,adultCount);
		_agePopulation.Add(keySenior,seniorCount);
	}

	private void calAgeConsumption(){
		if (_ageConsumption == null){
			_ageConsumption = new Dictionary<string, int>();
		}
		_ageConsumption.Clear();
		string keyYouth  = "Youth" ;
		string keyAdult  = "Adult" ;
		string keySenior = "Senior" ;

		int youthCount  = 0 ;
		int adultCount  = 0 ;
		int seniorCount = 0 ;

		for (int i = 0 ; i < demoList.Count ; i++){
			DemographicObj currObj = demoList[i];
			if (currObj.ageGroup == keyYouth){
				youthCount += currObj.coffeeSold ;
			}else if (currObj.ageGroup == keyAdult){
				adultCount += currObj.coffeeSold ;
			}else if (currObj.ageGroup == keySenior){
				seniorCount += currObj.coffeeSold ;
			}
		}

		_ageConsumption.Add(keyYouth,youthCount);
		_ageConsumption.Add(keyAdult,adultCount);
		_ageConsumption.Add(keySenior,seniorCount);
	}

	private void calGeographicPopulation(){
		if (_geographicPopulation == null){
			_geographicPopulation = new Dictionary<string, int>();
		}
		_geographicPopulation.Clear();
		string keyFinance     = "Finance" ;
		string keyRetail      = "Retail" ;
		string keyResidential = "Residential" ;

		int financeCount     = 0 ;
		int retailCount      = 0 ;
		int residentialCount = 0 ;

		for (int i = 0 ; i < demoList.Count ; i++){
			DemographicObj currObj = demoList[i];
			if (currObj.district == keyFinance){
				financeCount += currObj.population ;
			}else if (currObj.district == keyRetail){
				retailCount += currObj.population ;
			}else if (currObj.district == keyResidential){
				residentialCount += currObj.population ;
			}
		}

		_geographicPopulation.Add(keyFinance,financeCount);
		_geographicPopulation.Add(keyRetail,retailCount);
		_geographicPopulation.Add(keyResidential,residentialCount);
	}

	private void calGeographicConsumption(){
		if (_geographicConsumption == null){
			_geographicConsumption = new Dictionary<string, int>();
		}
		_geographicConsumption.Clear();
		string keyFinance     = "Finance" ;
		string keyRetail      = "Retail" ;
		string keyResidential = "Residential" ;

		int financeCount     = 0 ;
		int retailCount      = 0 ;
		int residentialCount = 0 ;

		for (int i = 0 ; i < demoList.Count ; i++){
			DemographicObj currObj = demoList[i];
			if (currObj.district == keyFinance){
				financeCount += currObj.coffeeSold ;
			}else if (currObj.district == keyRetail){
				retailCount += currObj.coffeeSold ;
			}else if (currObj.district == keyResidential){
				residentialCount += currObj.coffeeSold ;
			}
		}

		_geographicConsumption.Add(keyFinance,financeCount);
		_geographicConsumption.Add(keyRetail,retailCount);
		_geographicConsumption.Add(keyResidential,residentialCount);
	}

	#endregion;

	#region Demographics Data Access;


	private void initDemoData(){
#if UNITY_EDITOR
		Debug.Log("initDemoData");
#endif
		demoList = new List<DemographicObj>(); 
		JObject gameData = DatasheetManager.getGameData() ;
		JArray demoArr = (JArray) gameData["Scenario Data"] ;
		foreach (JObject row in demoArr.Children<JObject>()){
			DemographicObj currDemo = new DemographicObj(row);
			demoList.Add(currDemo) ;
		}

		this._changedDemoList       = new List<DemographicChangedObj>() ;
		this._effectFinishedList    = new List<DemographicChangedObj>() ;
		this._demoAfterEffList      = new List<DemoDurrAfterEffectObj>() ;
		this._effectNameFinishedList = new List<string>() ;
	}

	private void destroyDemoData(){
		
		if (demoList != null){
			demoList.Clear();
			demoList = null ;
		}
	}

	public DemographicObj getDemoObj(string age, string dist , string time) {

		for (int i = 0; i < demoList.Count; i++) {
			DemographicObj currDemo = demoList [i];
			
			if (!age.Equals (string.Empty) && !age.Equals (currDemo.ageGroup)) {
				continue;
			}
			if (!dist.Equals (string.Empty) && !dist.Equals (currDemo.district)) {
				continue;
			}
			if (!time.Equals (string.Empty) && !time.Equals (currDemo.time)) {
				continue;
			}
			
			return currDemo ;
		}

		return null;
	}

	public void Initialize(){
		DemographicManager._selfRef = this ;
		initDemoData();
		initDistrictDict();
	}

	void OnDestroy(){
		print("Destroy");
		destroyDemoData() ;
	}

	public int calculateRevenueForAll(out int sold){

		int revSum = 0 ;
		int sellSum = 0 ;

		for (int i = 0 ; i < demoList.Count ; i ++){
			DemographicObj currDem = demoList[i];
			int custUnit = currDem.loyalty * currDem.customers ;
			sellSum += custUnit ;
			revSum += custUnit * currDem.price ;
		}
		sold = sellSum ;
		return revSum ;
	}

	#endregion;
}
