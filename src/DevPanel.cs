/*
 * Fills the developer panel's text fields from SimManager.selfRef.var each time the panel is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevPanel : MonoBehaviour {

	public Text STAGE;
	public Text CAFENAME;
	public Text MONEY;
	public Text SUPPLY;
	public Text DEMAND;
	public Text TOTMARKSHARE;
	public Text MARKSHARE;
	public Text PRICE;
	public Text LAB;
	public Text COSTPERLAB;
	public Text MAXLAB;
	public Text UPKEEP;
	public Text UPKEEPPERSTORE;
	public Text HAPINES;
	public Text LABUPKEEP;
	public Text STOREUPKEEP;
	public Text ACTCOST;
	public Text REV;
	public Text PROFIT;
	public Text ACTPLAYED;


	// Use this for initialization
	void OnEnable () {
		// ACTPLAYED and CAFENAME are assigned as strings directly, while every other field here is
		// a value turned into text.
		ACTPLAYED.text = SimManager.selfRef.var._actionPlayed;
		PROFIT.text = SimManager.selfRef.var._profit + "";
		REV.text = SimManager.selfRef.var._revenue + "";
		ACTCOST.text = SimManager.selfRef.var._otherCosts + "";
		STOREUPKEEP.text = SimManager.selfRef.var._storeUpkeep + "";
		LABUPKEEP.text = SimManager.selfRef.var._labourUpkeep + "";
		HAPINES.text = SimManager.selfRef.var._consumerHappiness + "";
		UPKEEPPERSTORE.text = SimManager.selfRef.var._upkeepPerStore + "";
		MAXLAB.text = SimManager.selfRef.var._totalMaxLabour + "";
		COSTPERLAB.text = SimManager.selfRef.var._costPerLabour + "";
		LAB.text = SimManager.selfRef.var._totalLabour + "";
		PRICE.text = SimManager.selfRef.var._price + "";
		// getMarketSharePercentage is a property, so it is read without a call.
		MARKSHARE.text = SimManager.selfRef.var.getMarketSharePercentage + "";
		TOTMARKSHARE.text = SimManager.selfRef.var._totalMarketShare + "";
		DEMAND.text = SimManager.selfRef.var._totalDemand + "";
		SUPPLY.text = SimManager.selfRef.var._totalSupplyOutput + "";
		MONEY.text = SimManager.selfRef.var._money + "";
		CAFENAME.text = SimManager.selfRef.var._cafeName;
		STAGE.text = SimManager.selfRef.var._stage + "";
	}

}
