/*
 * Loads the "Labor Data" sheet into two labor-to-output tables and answers supply queries from one
 * of them, switching to the second once the "Buzzer Self Served Tech" card has been used. Awake
 * must run before getSupply.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


public class LaborData {

	public static Dictionary<int, int> output1;
	public static Dictionary<int, int> output2;

	public LaborData() {

	}

	private static void initOutputDict() {
		output1 = new Dictionary<int, int>();
		output2 = new Dictionary<int, int>();
	}

	private static void destroyOutputDict() {
		output1.Clear();
		output1 = null;
		output2.Clear();
		output2 = null;
	}

	private static void getDataFromDataSheet() {
		JObject gameData = DatasheetManager.getGameData();
		JArray rows = (JArray)gameData["Labor Data"];
		foreach (JObject row in rows.Children<JObject>()) {
			int labor = int.Parse(row["labor"].ToString());
			int supply1 = int.Parse(row["output1"].ToString());
			int supply2 = int.Parse(row["output2"].ToString());
			output1.Add(labor, supply1);
			output2.Add(labor, supply2);
		}	

	}


	/// <summary>
	/// A plain static method, not a Unity message, because the class is not a MonoBehaviour, so it
	/// must be called explicitly. A repeated labor value in the sheet makes Add throw
	/// ArgumentException.
	/// </summary>
	public static void Awake() {
		initOutputDict();
		getDataFromDataSheet();
	}

	/// <summary>
	/// After this, getSupply fails until Awake runs again, and calling it without a prior Awake
	/// throws NullReferenceException.
	/// </summary>
	public static void Destroy() {
		destroyOutputDict();
	}


	public static int getSupply(int lab) {
		int buzzerUseCount = 0;
		
		try {
			buzzerUseCount = ActionsManager.selfRef.var._cardUseCount["Buzzer Self Served Tech"];
		}
		catch(System.NullReferenceException) {
		
		}

		if (buzzerUseCount <= 0) {
			// lab must be one of the sheet's labor values, or the lookup throws
			// KeyNotFoundException.
			return output1[lab];
		}
		
		return output2[lab];
	}


}
