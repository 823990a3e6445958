/*
 * Registers a static selfRef in startUp, and each time the market share panel becomes active it
 * asks PieChartPanelManager to recalculate its pies.
 */
using UnityEngine;

/// <summary>
/// Market share panel manager.
/// Purpose:
/// Controls the Market share panel.
/// </summary>


public class MarketSharePanelManager : MonoBehaviour
{
	
	// Properties
	private static MarketSharePanelManager _selfRef;
	
	// GameObjects
	public GameObject HEADER_TEXT;
	
	
	
	//******************************************
	// CLASS FUNCTIONS ****************************
	//******************************************
	#region Class_Functions
	
	public static MarketSharePanelManager selfRef
	{
		get {return _selfRef;}
	}
	

	
	#endregion
	
	//******************************************
	// API FUNCTIONS ******************************
	//******************************************
	#region API_Functions
	
	public void startUp()
	{
		
		_selfRef = this;

	}
	
	#endregion
	
	//******************************************
	// IMPLEMENTATION *****************************
	//******************************************
	#region Implementation
	
	void OnEnable() 
	{
		// Recalculating on each enable means the pies show current data whenever the panel opens.
		PieChartPanelManager.selfRef.calculatePies();
	}
		

	#endregion
}
