using System.Collections.Generic;

/// <summary>
/// The figures that changed over the last quarter, for the summary panel. Each key is one ordering
/// character and a label; each value is the old and the new figure.
/// </summary>
public class ChangedData {
	public Dictionary<string, List<string>> changedDataList = new Dictionary<string, List<string>>();

	/// <summary>
	/// Compares the last quarter's snapshot with the figures SimVar holds now.
	/// </summary>
	public void setUpData(GameVar previous) {
		SimVar now = SimManager.selfRef.var;
		changedDataList.Clear();
		addIfChanged("0Demand", previous.totalDemand, now._totalDemand);
		addIfChanged("1Supply", previous.totalSupplyOutput, now._totalSupplyOutput);
		addIfChanged("2Price", previous.price, now._price);
		addIfChanged("3Labour", previous.totalLabour, now._totalLabour);
		addIfChanged("4Max Labour", previous.totalMaxLabour, now._totalMaxLabour);
		addIfChanged("5Stores", previous.store, now._store);
		addIfChanged("6Happiness", previous.consumerHappiness, now._consumerHappiness);
		addIfChanged("7Revenue", previous.revenue, now._revenue);
		addIfChanged("8Costs", previous.totalCosts, now._totalCosts);
		addIfChanged("9Profit", previous.profit, now._profit);
	}

	private void addIfChanged(string key, int old, int now) {
		if (old != now) {
			changedDataList.Add(key, new List<string> { old.ToString(), now.ToString() });
		}
	}
}
