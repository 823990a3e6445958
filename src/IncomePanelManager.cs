/*
 * Fills the income panel's texts from SimManager data whenever the panel is enabled. Awake finds
 * the Text components by child name, so those children must exist. Sales, wages and rental are
 * computed from current game values, while donations and profit come from the previous turn's
 * stored GameVar.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Income panel manager.
/// Purpose:
/// Controls the Income panel.
/// </summary>


public class IncomePanelManager : MonoBehaviour
{

	// Objects
	private Text coffeeIncome;
	private Text coffeeEx;
	private Text researchEx;
	private Text donationsIncome;
	private Text donationsEx;
	private Text wagesEx;
	private Text rentalEx;
	private Text profitEx;
	
	private void Awake()
	{
		coffeeIncome = transform.FindChild("CoffeeIncomeText").GetComponent<Text>();
		coffeeEx = transform.FindChild("CoffeeExText").GetComponent<Text>();
		researchEx = transform.FindChild("ResearchExText").GetComponent<Text>();
		donationsIncome = transform.FindChild("DonationsIncomeText").GetComponent<Text>();
		donationsEx = transform.FindChild("DonationsExText").GetComponent<Text>();
		wagesEx = transform.FindChild("WagesExText").GetComponent<Text>();
		rentalEx = transform.FindChild("RentalExText").GetComponent<Text>();
		profitEx = transform.FindChild("ProfitExText").GetComponent<Text>();
	}
	
    private void OnEnable() 
	{
		// With no previous turn recorded yet, placeholders are shown and the method returns before
		// _previousData is read.
		if(SimManager.selfRef.var._previousTurnData.Count == 0)
		{
			coffeeIncome.text = "nil";
			donationsEx.text = "nil";
			wagesEx.text = "nil";
			rentalEx.text = "nil"; 
			profitEx.text = "nil";
			return;
		}

		GameVar prevGameVar = SimManager.selfRef.var._previousData;

		// Each figure is units times rate: 100 units to sell at a price of 2.5 gives 250.
		float coffeeSales = SimManager.selfRef.var._toSell * SimManager.selfRef.var._price;
		float wages = SimManager.selfRef.var._totalLabour * SimManager.selfRef.var._costPerLabour;
		float rental = SimManager.selfRef.var._store * SimManager.selfRef.var._upkeepPerStore;
		float donations = prevGameVar.actionCosts;

		coffeeIncome.text = "" + coffeeSales;
		donationsEx.text = "" + donations;
		wagesEx.text = "" + wages;
        rentalEx.text = "" + rental; 
        profitEx.text = "" + prevGameVar.profit;
	}
}
