/*
 * Builds and switches survey chart pages, one page per survey type and district. Data comes from
 * DemographicManager's per-district dictionaries, and ChartManager draws each chart and returns an
 * int handle that is kept in the matching _active list so the page's clear method can destroy it
 * before a rebuild. Every change runs closeAllCharts, then setUpSurveyPage, then openChart: the
 * first hides every container, the second rebuilds the current page's charts, the third shows that
 * page's containers and header texts. startUp must run before the first OnEnable, because it
 * creates the district keys and the lists the other methods read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Person that manages taking the data from DemoManager and making the charts
public class SurveyPanelManager : MonoBehaviour {

	/// <summary>
	/// Set in startUp and read through selfRef.
	/// </summary>
	private static SurveyPanelManager _selfRef;

	public GameObject MAIN_CONTAINER;

	// Header texts
	// Survey Type
	public Text	SURVEY_TYPE_TITLE_TEXT;       // Age Group Distribution, Customer Loyalty, Daily Coffee Consumption
	// District
	public Text DISTRICT_HEADER_TEXT;         // Finance sector, Retail sector, Residential sector

	// First survey type
	// AGE POPULATION
	// AGE CONSUMPTION
	public RectTransform PIE1_RECT;
	public RectTransform PIE2_RECT;

	public GameObject PIE1_TITLE;
	public GameObject PIE2_TITLE;

	// Second survey type
	// DAILY COFFEE CONSUMPTION
	public RectTransform CONSUMP_RECT;

	// Third survey type
	// LOYALTY
	public RectTransform LOYALTY_RECT;

	// Fourth survey type
	// TIME OF DAILY COFFEE CONSUMPTION
	public RectTransform TIMEAGECONSUMP_RECT1;  // Youth's VERTICAL BAR
	public RectTransform TIMEAGECONSUMP_RECT2;  // Adult's VERTICAL BAR
	public RectTransform TIMEAGECONSUMP_RECT3;  // Senior's VERTICAL BAR

	// Legends are at the right of each survey type, or underneath depending on the survey type


	// LEGEND RECTS, PIE1 will be the reference legend, the common one for the whole page
	public RectTransform PIE1_LEGEND_R;
	public RectTransform CONSUMP1_LEGEND_R;
	public RectTransform CONSUMP2_LEGEND_R;
	public RectTransform CONSUMP3_LEGEND_R;
	public RectTransform TIMEAGECONSUMP_LEGEND_R;

	// SURVEY TYPE
	private DemographicManager.SurveyType _surveyType;

	// DISTRICt
	private string _currDistrict;
	/// <summary>
	/// Index into _districtKeys; _currDistrict holds the key at this index and is what the setUp
	/// methods compare against DemographicManager's district keys.
	/// </summary>
	private int _currDistrictIndex;

	// DISTRICT KEYS
	private List<string> _districtKeys;


	// ALL THE ACTIVE CHARTS IN THE PAGE
	private List<int> _activePies;
	/// <summary>
	/// These lists hold ChartManager handles of the charts now built; _activeLegend is shared by
	/// the age population page and the time consumption page, so clearing either page destroys the
	/// legends of both.
	/// </summary>
	private List<int> _activeHBar;
	private List<int> _activeVBar;
	private List<int> _activeLegend;

	// ANIMATION LISTS OF ALL CHARTS
	private List<float> animatePieOne;
	/// <summary>
	/// Animation lists go by ref to ChartManager with each chart and start as zero-filled lists
	/// made in startUp; the age consumption and loyalty pages both use animateHBarOne.
	/// </summary>
	private List<float> animatePieTwo;

	private List<float> animateHBarOne;
	private List<float> animateHBarTwo;
	private List<float> animateHBarThree;

	private List<float> animateVBarOne;
	private List<float> animateVBarTwo;
	private List<float> animateVBarThree;

	// HEADER TEXT 1

	public readonly string KeyAgePopTitle 			 = "AGE GROUP DISTRIBUTION";
	public readonly string KeyCofConsumpTitle 	   = "DAILY COFFEE CONSUMPTION";
	public readonly string KeyCustLoyalTitle 		 = "CUSTOMER LOYALTY";
	public readonly string KeyDailyCofConsumpTitle = "TIME OF DAILY COFFEE CONSUMPTION";

	public static SurveyPanelManager selfRef{
		get{
			return _selfRef;
		}
	}

	/// <summary>
	/// Survey type and district index persist between enables, so each enable rebuilds the page
	/// shown last, after calAllDistrictData has been called and before any chart is built.
	/// </summary>
	void OnEnable(){
		TutorialManager2.selfRef.teachSurveyInside();
		DemographicManager.selfRef.calAllDistrictData();
		// _currDistrict is refreshed from the index before building, since every setUp method
		// branches on it.
		_currDistrict = _districtKeys[_currDistrictIndex];
		closeAllCharts();
		setUpSurveyPage();
		openChart();
	}

	/// <summary>
	/// Only the sign of direction matters; AgeLoyal is skipped in both directions, then the type wraps
	/// around the enum's ends.
	/// </summary>
	public void changePage(int direction) { // This is for switching surveys, left or right is based on the mathematical sign of 'direction'

		// if Left or Right, increment the survey type by 1
		if(direction > 0) {
			_surveyType += 1;

			// SKIPPING Age Loyal, NOT USED FOR THIS GAME
			if(_surveyType == DemographicManager.SurveyType.AgeLoyal) {
				_surveyType += 1;
			}
		} else {
			_surveyType -= 1;

			// SKIPPING Age Loyal, NOT USED FOR THIS GAME
			if(_surveyType == DemographicManager.SurveyType.AgeLoyal) {
				_surveyType -= 1;
			}
		}

		// If survey exceeds total, transfer to other side
		int totalEnum = GameUtil.getEnumCount<DemographicManager.SurveyType>();
		if((int)_surveyType >= totalEnum) {
			_surveyType = DemographicManager.SurveyType.AgePopCust;
		} else if((int)_surveyType < 0) {
			_surveyType = (DemographicManager.SurveyType)(totalEnum - 1);
		}

		closeAllCharts();
		setUpSurveyPage();
		openChart();
	}

	public void changeDist(int direction) {
		int step = 0;
		// Zero counts as a step left, like any non-positive direction.
		if(direction > 0) {
			step = 1;
		} else {
			step = -1;
		}

		_currDistrictIndex += step;

		// With three districts, index 2 plus one gives 3 and wraps to 0, and index 0 minus one
		// gives -1 and wraps to 2.
		if(_currDistrictIndex >= _districtKeys.Count) {
			_currDistrictIndex = 0;
		} else if(_currDistrictIndex < 0) {
			_currDistrictIndex = _districtKeys.Count - 1;
		}

		_currDistrict = _districtKeys[_currDistrictIndex];
		closeAllCharts();
		setUpSurveyPage();
		openChart();
	}

	void setUpSurveyPage() { // Sets up names, colours, amounts, etc
		// Any type that matches none of the first three checks falls through to the time of
		// consumption page.
		if(_surveyType == DemographicManager.SurveyType.AgePopCust) { // If Age Population and Customer
			setUpAgePopCustPage();
		} else if(_surveyType == DemographicManager.SurveyType.AgeConsump){ // If Age Consumption
			setUpAgeConsump();
		} else if(_surveyType == DemographicManager.SurveyType.AgeLoyal){ // If Age Loyalty
			setUpAgeLoyal();
		} else { // Time of Age Coffee Consumption
			setUpTimeAgeConsump();
		}
	}

	/// <summary>
	/// Replaces the caller's list with a new one holding count zeros; the int counter is compared
	/// to the float, so 2.5 would give three entries.
	/// </summary>
	private void setUpAnimLists(ref List<float> valueList, float count) {
		valueList = new List<float>();
		for(int i = 0; i < count; i++) {
			valueList.Add(0);
		}
	}

	void setUpAgePopCustPage() {
		// Clears this page's pies and the shared legends before rebuilding, so repeated visits do
		// not stack charts.
		clearAgePopCustPage();

		Dictionary<string, int> ageGroupPopData;
		Dictionary<string, int> ageGroupCustomerData;

		// Any district other than finance or residential reads the retail data.
		if (_currDistrict == DemographicManager.selfRef._distFinKey) {

			ageGroupPopData      = DemographicManager.selfRef._agePopulationFinance;
			ageGroupCustomerData = DemographicManager.selfRef._ageCustomersFinance;

		} else if (_currDistrict == DemographicManager.selfRef._distResKey) {

			ageGroupPopData      = DemographicManager.selfRef._agePopulationResidential;
			ageGroupCustomerData = DemographicManager.selfRef._ageCustomersResidential;

		} else {

			ageGroupPopData      = DemographicManager.selfRef._agePopulationRetail;
			ageGroupCustomerData = DemographicManager.selfRef._ageCustomersRetail;

		}


		// Both pies use the same hidden list, and one legend built from the first pie's handle
		// serves both.
		List<string> hiddenList = DemographicManager.selfRef._hidAgePopCust;
		int index1 = ChartManager.selfRef.makePieChart(ageGroupPopData,
																									   PIE1_RECT,
																									   ref animatePieOne,
																									   hiddenList);
		_activePies.Add(index1);
		

		List<string> hiddenList2 = DemographicManager.selfRef._hidAgePopCust;
		int index2 = ChartManager.selfRef.makePieChart(ageGroupCustomerData, 
																									 PIE2_RECT,
																									 ref animatePieTwo,
																									 hiddenList2);
		_activePies.Add (index2);
		int index3 = ChartManager.selfRef.makeLegend(index1, PIE1_LEGEND_R, hiddenList);
		_activeLegend.Add (index3);

		// The titles are turned on here after closeAllCharts has hidden them; openChart never
		// touches them, so closeAllCharts must come before this call or the titles end up hidden.
		PIE1_TITLE.SetActive(true);
		PIE2_TITLE.SetActive(true);
	}

	void setUpAgeConsump() {
		clearAgeConsumpLoyalPage();

		Dictionary<string, int> ageGroupConsumptionData;

		if (_currDistrict == DemographicManager.selfRef._distFinKey) {

			ageGroupConsumptionData = DemographicManager.selfRef._ageConsumptionFinance;

		} else if (_currDistrict == DemographicManager.selfRef._distResKey) {

			ageGroupConsumptionData = DemographicManager.selfRef._ageConsumptionResidential;

		} else {

			ageGroupConsumptionData = DemographicManager.selfRef._ageConsumptionRetail;

		}


		List<string> hiddenList = DemographicManager.selfRef._hidAgeConsumpLoyal;
		// Age consumption and loyalty share animateHBarOne, _activeHBar and the same clear method,
		// so building either page destroys the other's bar chart.
		int index1 = ChartManager.selfRef.makeHorizontalBarChart(ageGroupConsumptionData, 
																														 ref animateHBarOne,
																														 CONSUMP_RECT,
																														 hiddenList);
		_activeHBar.Add(index1);
	}

	void setUpAgeLoyal() {
		clearAgeConsumpLoyalPage();

		Dictionary<string, int> ageGroupLoyaltyData;

		if (_currDistrict == DemographicManager.selfRef._distFinKey) {

			ageGroupLoyaltyData = DemographicManager.selfRef._ageLoyaltyFinance;

		} else if (_currDistrict == DemographicManager.selfRef._distResKey) {

			ageGroupLoyaltyData = DemographicManager.selfRef._ageLoyaltyResidential;

		} else {

			ageGroupLoyaltyData = DemographicManager.selfRef._ageLoyaltyRetail;

		}


		List<string> hiddenList = DemographicManager.selfRef._hidAgeConsumpLoyal;
		int index1 = ChartManager.selfRef.makeHorizontalBarChart(ageGroupLoyaltyData, 
																														 ref animateHBarOne,
																														 LOYALTY_RECT,
																														 hiddenList);
		_activeHBar.Add(index1);

	}

	void setUpTimeAgeConsump() {
		clearTimeAgeConsumpPage();

		// Logs the finance youth data whichever district is selected.
		Debug.Log("COUNT OF LIST:" + DemographicManager.selfRef._youthTimeConsumpFinance.Count);
		foreach(string name in DemographicManager.selfRef._youthTimeConsumpFinance.Keys) {
			Debug.Log("KEY:" + name + "   VALUE: " + DemographicManager.selfRef._youthTimeConsumpFinance[name]);
		}

		Dictionary<string, int> youthTimeData;
		Dictionary<string, int> adultTimeData;
		Dictionary<string, int> seniorTimeData;

		if (_currDistrict == DemographicManager.selfRef._distFinKey) {

			youthTimeData  = DemographicManager.selfRef._youthTimeConsumpFinance;
			adultTimeData  = DemographicManager.selfRef._adultTimeConsumpFinance;
			seniorTimeData = DemographicManager.selfRef._seniorTimeConsumpFinance;

		} else if (_currDistrict == DemographicManager.selfRef._distResKey) {

			youthTimeData  = DemographicManager.selfRef._youthTimeConsumpResidential;
			adultTimeData  = DemographicManager.selfRef._adultTimeConsumpResidential;
			seniorTimeData = DemographicManager.selfRef._seniorTimeConsumpResidential;

		} else {

			youthTimeData  = DemographicManager.selfRef._youthTimeConsumpRetail;
			adultTimeData  = DemographicManager.selfRef._adultTimeConsumpRetail;
			seniorTimeData = DemographicManager.selfRef._seniorTimeConsumpRetail;

		}

		List<string> ageToHide = DemographicManager.selfRef._ageToHide;
		List<string> hidTimeBuySummary = DemographicManager.selfRef._hidAgeTimeConsump;

		// A group's chart gets the time slot hidden list only when that age group is in
		// _ageToHide; otherwise it gets null.
		List<string> youthAgeHiddenList  = null;
		List<string> adultAgeHiddenList  = null;
		List<string> seniorAgeHiddenList = null;
		if(ageToHide.Contains(DemographicManager.selfRef._ageYouthKey)){
			youthAgeHiddenList  = hidTimeBuySummary;
		}
		if(ageToHide.Contains(DemographicManager.selfRef._ageAdultKey)){
			adultAgeHiddenList  = hidTimeBuySummary;
		}
		if(ageToHide.Contains(DemographicManager.selfRef._ageSeniorKey)){
			seniorAgeHiddenList = hidTimeBuySummary;
		}

		int index1 = ChartManager.selfRef.makeVerticalBarChart(youthTimeData,
																													 TIMEAGECONSUMP_RECT1,
																													 ref animateVBarOne,
																													 youthAgeHiddenList);
		_activeVBar.Add(index1);

		int index2 = ChartManager.selfRef.makeVerticalBarChart(adultTimeData,
			 																										 TIMEAGECONSUMP_RECT2,
			 																										 ref animateVBarTwo,
			 																										 adultAgeHiddenList);
		_activeVBar.Add(index2);

		int index3 = ChartManager.selfRef.makeVerticalBarChart(seniorTimeData,
			 																										 TIMEAGECONSUMP_RECT3,
			 																										 ref animateVBarThree,
			 																										 seniorAgeHiddenList);
		_activeVBar.Add(index3);

		// Each flag is asked of ChartManager with the same handle and hidden list the chart was
		// built with, and chooses the legend source below.
		bool youthNotHidden = ChartManager.selfRef.getVBarWithoutHidden(index1, youthAgeHiddenList);
		bool adultNotHidden = ChartManager.selfRef.getVBarWithoutHidden(index2, adultAgeHiddenList);
		bool seniorNotHidden = ChartManager.selfRef.getVBarWithoutHidden(index3, seniorAgeHiddenList);
		int index4 = 0;
		// Builds the legend from the first bar chart that still has visible entries; if none do,
		// it falls back to the youth chart. Its keys are time slots, hidden as that chart hides them.
		if(youthNotHidden) {
			index4 = ChartManager.selfRef.makeLegend(index1, TIMEAGECONSUMP_LEGEND_R, youthAgeHiddenList);
		} else if( adultNotHidden) {
			index4 = ChartManager.selfRef.makeLegend(index2, TIMEAGECONSUMP_LEGEND_R, adultAgeHiddenList);
		} else if( seniorNotHidden) {
			index4 = ChartManager.selfRef.makeLegend(index3, TIMEAGECONSUMP_LEGEND_R, seniorAgeHiddenList);
		} else {
			index4 = ChartManager.selfRef.makeLegend(index1, TIMEAGECONSUMP_LEGEND_R, youthAgeHiddenList);
		}
		_activeLegend.Add(index4);
	}

	/// <summary>
	/// Destroys each chart through ChartManager first, then empties the lists; Remove takes the
	/// first match, which is index 0, so every pass shrinks the list by one.
	/// </summary>
	private void clearAgePopCustPage() {
		for(int i = 0; i < _activePies.Count; i++) {
			ChartManager.selfRef.destroyPieChart(_activePies[i]);
		}
		for(int i = 0; i < _activeLegend.Count; i++) {
			ChartManager.selfRef.destroyLegend(_activeLegend[i]);
		}

		while(_activePies.Count > 0) {
			int first = _activePies[0];
			_activePies.Remove(first);
		}

		while(_activeLegend.Count > 0) {
			int first = _activeLegend[0];
			_activeLegend.Remove(first);
		}

		PIE1_TITLE.SetActive(false);
		PIE2_TITLE.SetActive(false);
	}

	private void clearAgeConsumpLoyalPage() {
		for(int i = 0; i < _activeHBar.Count; i++) {
			ChartManager.selfRef.destroyHBar(_activeHBar[i], false);
		}

		while(_activeHBar.Count > 0) {
			int first = _activeHBar[0];
			_activeHBar.Remove(first);
		}
	}

	private void clearTimeAgeConsumpPage() {
		for(int i = 0; i < _activeVBar.Count; i++) {
			ChartManager.selfRef.destroyVBar(_activeVBar[i]);
		}
		for(int i = 0; i < _activeLegend.Count; i++) {
			ChartManager.selfRef.destroyLegend(_activeLegend[i]);
		}

		while(_activeVBar.Count > 0) {
			int first = _activeVBar[0];
			_activeVBar.Remove(first);
		}
		while(_activeLegend.Count > 0) {
			int first = _activeLegend[0];
			_activeLegend.Remove(first);
		}
	}

	/// <summary>
	/// Only turns the current page's parts on, so it relies on closeAllCharts having hidden the
	/// rest.
	/// </summary>
	private void openChart() {
		if(_surveyType == DemographicManager.SurveyType.AgePopCust) { // If Age Population and Customer
			openPopCust();
		} else if(_surveyType == DemographicManager.SurveyType.AgeConsump){ // If Age Consumption
			openConsump();
		} else if(_surveyType == DemographicManager.SurveyType.AgeLoyal){ // If Age Loyalty
			openLoyalty();
		} else { // Time of Age Coffee Consumption
			openTimeConsump();
		}
	}

	private void openPopCust() {
		// PIE1
		PIE1_RECT.gameObject.SetActive(true);

		// PIE2
		PIE2_RECT.gameObject.SetActive(true);

		// LEGEND
		PIE1_LEGEND_R.gameObject.SetActive(true);

		SURVEY_TYPE_TITLE_TEXT.text = KeyAgePopTitle;
		// Each open method writes the raw district key as the district header.
		DISTRICT_HEADER_TEXT.text = _districtKeys[_currDistrictIndex];
	}

	private void openConsump() {
		// CONSUMP
		CONSUMP_RECT.gameObject.SetActive(true);

		// LEGEND
		CONSUMP1_LEGEND_R.gameObject.SetActive(true);
		CONSUMP2_LEGEND_R.gameObject.SetActive(true);
		CONSUMP3_LEGEND_R.gameObject.SetActive(true);

		SURVEY_TYPE_TITLE_TEXT.text = KeyCofConsumpTitle;
		DISTRICT_HEADER_TEXT.text = _districtKeys[_currDistrictIndex];
	}

	private void openLoyalty() {
		// LOYALTY
		LOYALTY_RECT.gameObject.SetActive(true);

		SURVEY_TYPE_TITLE_TEXT.text = KeyCustLoyalTitle;
		DISTRICT_HEADER_TEXT.text = _districtKeys[_currDistrictIndex];
	}

	private void openTimeConsump() {
		// TIMEAGECONSUMP
		TIMEAGECONSUMP_RECT1.gameObject.SetActive(true);
		TIMEAGECONSUMP_RECT2.gameObject.SetActive(true);
		TIMEAGECONSUMP_RECT3.gameObject.SetActive(true);

		// LEGEND
		TIMEAGECONSUMP_LEGEND_R.gameObject.SetActive(true);

		SURVEY_TYPE_TITLE_TEXT.text = KeyDailyCofConsumpTitle;
		DISTRICT_HEADER_TEXT.text = _districtKeys[_currDistrictIndex];
	}

	/// <summary>
	/// Hides every chart container, title and legend whatever page is current, so openChart only
	/// has to enable the new page's parts.
	/// </summary>
	void closeAllCharts() {
		// PIE1
		PIE1_RECT.gameObject.SetActive(false);
		// PIE2
		PIE2_RECT.gameObject.SetActive(false);

		// TITLE
		PIE1_TITLE.SetActive(false);
		PIE2_TITLE.SetActive(false);

		// CONSUMP
		CONSUMP_RECT.gameObject.SetActive(false);
		// LOYALTY
		LOYALTY_RECT.gameObject.SetActive(false);

		//TIMEAGECONSUMP
		TIMEAGECONSUMP_RECT1.gameObject.SetActive(false);
		TIMEAGECONSUMP_RECT2.gameObject.SetActive(false);
		TIMEAGECONSUMP_RECT3.gameObject.SetActive(false);

		// LEGEND
		PIE1_LEGEND_R.gameObject.SetActive(false);
		CONSUMP1_LEGEND_R.gameObject.SetActive(false);
		CONSUMP2_LEGEND_R.gameObject.SetActive(false);
		CONSUMP3_LEGEND_R.gameObject.SetActive(false);
		TIMEAGECONSUMP_LEGEND_R.gameObject.SetActive(false);
	}

	/// <summary>
	/// Only stores the type; the page is rebuilt on the next OnEnable, changePage or changeDist.
	/// </summary>
	public void setSurveyType(DemographicManager.SurveyType type){
		_surveyType = type;
	}
		
	/// <summary>
	/// Sets the singleton and creates the district keys and chart lists that OnEnable and the page
	/// methods read, so it must run before them.
	/// </summary>
	public void startUp() {
		_selfRef = this;

		// Super IMPORTANT TO INIT THIS OR ELSE VALUE IS NULL, DUH
		// AND WILL AFFECT PRIVATE GETTER TYPE FROM OTHER SCRIPTS

		// DISTRICT INIT
		_districtKeys = new List<string>();
		// Finance, residential, retail is the order changeDist steps through, and index 0 is the
		// starting district.
		_districtKeys.Add(DemographicManager.selfRef._distFinKey);
		_districtKeys.Add(DemographicManager.selfRef._distResKey);
		_districtKeys.Add(DemographicManager.selfRef._distRetailKey);

		_activePies = new List<int>();
		_activeHBar = new List<int>();
		_activeVBar = new List<int>();
		_activeLegend = new List<int>();

		_surveyType = DemographicManager.SurveyType.AgePopCust;
		_currDistrictIndex = 0;

		// Pie and vertical bar lists take the age population hidden list's count as their length,
		// horizontal bar lists the consumption and loyalty hidden list's count.
		setUpAnimLists(ref animatePieOne, DemographicManager.selfRef._hidAgePopCust.Count);
		setUpAnimLists(ref animatePieTwo, DemographicManager.selfRef._hidAgePopCust.Count);

		setUpAnimLists(ref animateHBarOne, DemographicManager.selfRef._hidAgeConsumpLoyal.Count);
		setUpAnimLists(ref animateHBarTwo, DemographicManager.selfRef._hidAgeConsumpLoyal.Count);
		setUpAnimLists(ref animateHBarThree, DemographicManager.selfRef._hidAgeConsumpLoyal.Count);

		setUpAnimLists(ref animateVBarOne, DemographicManager.selfRef._hidAgePopCust.Count);
		setUpAnimLists(ref animateVBarTwo, DemographicManager.selfRef._hidAgePopCust.Count);
		setUpAnimLists(ref animateVBarThree, DemographicManager.selfRef._hidAgePopCust.Count);
	}
}
