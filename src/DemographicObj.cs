using Newtonsoft.Json.Linq;

/// <summary>
/// One customer group of stage 2, by age group, district and time of day, read from a row of
/// "Scenario Data". Card effects change it in place.
/// </summary>
public class DemographicObj {
	public int serialNum;
	public string ageGroup, district, time;
	public int population, customers, loyalty, price;

	/// <summary>
	/// Cups sold to the group each quarter: each customer buys as many as its loyalty.
	/// </summary>
	public int coffeeSold {
		get { return loyalty * customers; }
	}

	public DemographicObj(JObject row) {
		serialNum = int.Parse(row["serialNum"].ToString());
		ageGroup = row["ageGroup"].ToString();
		district = row["district"].ToString();
		time = row["time"].ToString();
		population = int.Parse(row["population"].ToString());
		customers = int.Parse(row["customers"].ToString());
		loyalty = int.Parse(row["loyalty"].ToString());
		price = int.Parse(row["price"].ToString());
	}

	/// <summary>
	/// Adds value to the figure the category names: "loyalty", "customers", "population" or
	/// "price". Any other category changes nothing.
	/// </summary>
	public void updateDemObj(string category, int value) {
		if (category == "loyalty") loyalty += value;
		else if (category == "customers") customers += value;
		else if (category == "population") population += value;
		else if (category == "price") price += value;
	}
}
