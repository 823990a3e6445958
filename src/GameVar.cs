using System.Collections.Generic;

/// <summary>
/// A snapshot of SimVar's figures for one quarter. A struct, so that each copy kept in the history
/// stays as it was when the quarter was stored.
/// </summary>
public struct GameVar {
	public long money, cashAtStartOfYear;
	public int individualSupplyOutput, totalSupplyOutput, individualDemand, totalDemand, price;
	public int individualLabour, totalLabour, costPerLabour, individualMaxLabour, totalMaxLabour;
	public int store, upkeepPerStore, consumerHappiness;
	public int labourUpkeep, storeUpkeep, actionCosts, totalCosts, revenue, profit, turnNum;
	public string actionPlayed;
	public Dictionary<string, int> competeDemandList;
}
