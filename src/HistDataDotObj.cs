using UnityEngine;

/// <summary>
/// Hist data dot object.
/// Purpose:
/// Holds data for historic data info.
/// </summary>


public class HistDataDotObj : MonoBehaviour
{
	
	// Properties
	private long _money;
	/// <summary>
	/// Label in the form built by HistoricalPanelManager.getQuarterString, e.g. "Year 2\nQ3".
	/// </summary>
	private string _quarterYear;


	//******************************************
	// CLASS FUNCTIONS ****************************
	//******************************************
	#region Class_Functions
	
	
	// info = current turn income
	public long money
	{
		get{return _money;}
	}
	
	// info = current quarter
	public string quarterYear
	{
		get{return _quarterYear;}
	}
	
	#endregion
	
	//******************************************
	// API FUNCTIONS ******************************
	//******************************************
	#region API_Functions
	
	
	public void initData(long money, string quarterYear)
	{
		// Set once when the chart point is created. The properties expose it read-only afterwards.
		_money = money;
		_quarterYear = quarterYear;
	}
	
	#endregion
}
